// The example host: plays Unity's part. It registers the scenes, loads the first one, runs the frame
// loop and turns typed commands into the player's clicks, keys and waiting.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Player
{
    /// <summary>
    /// One simulated frame of a thirtieth of a second, the time that each Host.Step advances;
    /// "wait" turns seconds into a count of these frames.
    /// </summary>
    public const float Frame = 1f / 30;

    public static void Main()
    {
        Start("Menu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Echoing each command keeps the transcript readable, with every command's output
            // printed under it.
            Console.WriteLine("> " + line);
            // A bad command prints the exception's type and message, and the session goes on. A
            // missing argument throws IndexOutOfRangeException, an unknown key name throws
            // ArgumentException and a malformed number throws FormatException.
            try { Do(line); }
            catch (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
        }
    }

    /// <summary>Loads the scene and runs its first frame.</summary>
    public static void Start(string scene)
    {
        // LoadLevel only records the pending level name, and the scene builders must be registered
        // before that level is acted on. The first step therefore loads the scene and the second
        // gives its objects their first frame.
        Scenes.Register();
        Application.LoadLevel(scene);
        Host.Step(Frame);
        Host.Step(Frame);
    }

    public static void Do(string line)
    {
        // Runs of spaces count as one separator, and a blank line does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "click":
                // The object is looked up by name. The "No active object" message covers an object
                // that cannot be found.
                GameObject target = GameObject.Find(words[1]);
                if (target == null) Console.WriteLine("No active object " + words[1]);
                else Click(target, words.Length > 2 ? Number(words[2]) : 0.5f);
                break;
            case "key":
                // Key names parse case-sensitively, so "key Escape" works and "key escape" throws.
                Host.Press(Enum.Parse<KeyCode>(words[1]));
                Host.Step(Frame);
                Host.Step(Frame);
                break;
            case "wait":
                // The count is seconds divided by Frame, rounded. For example, "wait 1" runs 30
                // frames, while "wait 0.01" gives 0.3, which rounds to 0 and runs none; a negative
                // time also runs none.
                for (int i = (int)Math.Round(Number(words[1]) / Frame); i > 0; i--) Host.Step(Frame);
                break;
            case "resize":
                // Width and height are truncated to whole pixels. The frame that follows lets
                // MScene's LateUpdate see the new size and call OnResize.
                Screen.SetResolution((int)Number(words[1]), (int)Number(words[2]), false);
                Host.Step(Frame);
                break;
            case "show":
                Console.WriteLine("Scene " + Application.loadedLevelName);
                // Only root objects are passed in; Show walks down to their children itself.
                foreach (GameObject g in Host.Live())
                    if (g.transform.parent == null) Show(g, "  ");
                break;
            default:
                Console.WriteLine("Commands: click NAME [FX], key NAME, wait SECONDS, resize W H, show");
                break;
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same way whatever the machine's locale.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    /// <summary>
    /// A UI button is clicked as the event system would; anything else is pressed with the mouse at its
    /// centre (or FX across its collider's width) and released a frame later; one more frame lets a
    /// scene or popup that the release opened start.
    /// </summary>
    public static void Click(GameObject target, float across = 0.5f)
    {
        Button button = target.GetComponent<Button>();
        if (button != null)
            Host.Click(button);
        else
        {
            // Objects carrying an MButton are placed through the camera named UICamera, and
            // everything else through Camera.main. The two differ in night scenes, where UICamera
            // is untagged.
            Camera cam = target.GetComponent<MButton>() != null ? GameObject.Find("UICamera").GetComponent<Camera>() : Camera.main;
            BoxCollider2D box = target.GetComponent<BoxCollider2D>();
            Vector3 point = target.transform.position;
            // Worked example: a slider collider 4 wide at scale 1, clicked with FX 0.75, shifts
            // the point 1 unit right of centre. MSlider then computes (x + 1 - x + 2) / 4 = 0.75.
            if (box != null) point.x += (across - 0.5f) * box.size.x * target.transform.lossyScale.x;
            Input.mousePosition = cam.WorldToScreenPoint(point);
            // The held flag is cleared after one step, so the press and the release land in
            // consecutive frames.
            Host.mouseHeld = true;
        }
        Host.Step(Frame);
        Host.mouseHeld = false;
        Host.Step(Frame);
        Host.Step(Frame);
    }

    /// <summary>An active object and what the player sees of it, then its children.</summary>
    static void Show(GameObject g, string indent)
    {
        // Returning here also skips every child, so nothing under an inactive object is printed.
        if (!g.activeSelf) return;
        var seen = new List<string> { indent + g.name };
        tk2dTextMesh text = g.GetComponent<tk2dTextMesh>();
        // Newlines are escaped so each object stays on a single output line.
        if (text != null) seen.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
        SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
        Image image = g.GetComponent<Image>();
        Sprite art = sprite != null ? sprite.sprite : image != null ? image.sprite : null;
        // A sprite with an empty name is shown by its pixel width instead, for example "bar
        // 150px".
        if (art != null) seen.Add(art.name != "" ? art.name : "bar " + art.rect.width + "px");
        if (g.GetComponent<Camera>() != null) seen.Add("at " + g.transform.position.x.ToString(CultureInfo.InvariantCulture) + "," + g.transform.position.y.ToString(CultureInfo.InvariantCulture));
        // Scale is printed only when it is not 1, with at most two decimals: 0.456 prints as
        // "scale 0.46".
        if (g.transform.localScale.x != 1) seen.Add("scale " + g.transform.localScale.x.ToString("0.##", CultureInfo.InvariantCulture));
        AudioSource sound = g.GetComponent<AudioSource>();
        if (sound != null && sound.isPlaying) seen.Add("playing");
        if (sound != null && sound.volume != 1) seen.Add("volume " + sound.volume.ToString("0.##", CultureInfo.InvariantCulture));
        Animator animator = g.GetComponent<Animator>();
        if (animator != null && animator.enabled) seen.Add("animating");
        ParticleSystem flash = g.GetComponent<ParticleSystem>();
        if (flash != null && flash.isPlaying) seen.Add("flashing");
        NoiseAndScratches noise = g.GetComponent<NoiseAndScratches>();
        SepiaTone sepia = g.GetComponent<SepiaTone>();
        if (noise != null && noise.enabled) seen.Add("noise");
        if (sepia != null && sepia.enabled) seen.Add("sepia");
        Renderer renderer = g.GetComponent<Renderer>();
        Collider2D collider = g.GetComponent<Collider2D>();
        Button button = g.GetComponent<Button>();
        // "off" means any one of three things: the renderer is disabled, the collider is disabled,
        // or the UI button is not interactable.
        if ((renderer != null && !renderer.enabled) || (collider != null && !collider.enabled) || (button != null && !button.interactable))
            seen.Add("off");
        Console.WriteLine(string.Join("  ", seen));
        // Each level of children is indented two more spaces.
        for (int i = 0; i < g.transform.childCount; i++)
            Show(g.transform.GetChild(i).gameObject, indent + "  ");
    }
}
