/*
 * Controls the game scene. It reads the night number from the profile and toggles a pause overlay
 * that also sets the global pause flag and locks the pause button. It also shows a finish popup
 * whose result, on a win, saves stars and raises the count of unlocked levels.
 */
using UnityEngine;
using System;

public class Game : MScene {
    public GameObject Pause;

    public GameObject Finish;

    public int NumberOfNight { get; set; }

    // Use this for initialization
    void Awake()
    {
        NumberOfNight = MApplication.instance.profile.Night;
    }

    void Start () {
        // HidePause runs first, so the overlay starts hidden and MApplication.pause is cleared.
        HidePause();

        getButton("PauseBtn").onClick = delegate(MButton a)
        {
            ShowPause();
        };
	}

    public void ShowPause()
    {
        // Disabling the collider blocks another pause click while the overlay is up.
        getButton("PauseBtn").GetComponent<Collider2D>().enabled = false;
        MApplication.instance.pause = true;
        Pause.SetActive(true);
    }

    public void HidePause()
    {
        getButton("PauseBtn").GetComponent<Collider2D>().enabled = true;
        MApplication.instance.pause = false;
        Pause.SetActive(false);
    }

    public void RetryClick()
    {
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void MenuClick()
    {
        Application.LoadLevel("Menu");
    }

    public void NextClick()
    {
        // Advances the level index and reloads the same scene, which then plays that level.
        MApplication.instance.currentLevel++;
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void ShowFinish(string text)
    {
        getButton("PauseBtn").GetComponent<Collider2D>().enabled = false;
        Finish.SetActive(true);
        Finish.GetComponentInChildren<MFinish>().label.text = text;
    }

    public void Complete(bool complete, int stars)
    {
        String message = Localization.getText(complete?"win":"lose");
        ShowFinish(message);
        Finish.GetComponent<MFinish>().showStar(stars);

        if (!complete)
            return;

        MApplication.instance.profile.setStars(MApplication.instance.currentLevel, stars);
        // Winning level 2 with levels at 2 sets it to 3, while replaying level 0 leaves 3
        // unchanged.
        MApplication.instance.profile.levels = Math.Max(MApplication.instance.profile.levels, MApplication.instance.currentLevel+1);
    }

    void Update()
    {
        // Pressing Space saves a screenshot named after the seconds since startup.
        if (!Input.GetKeyDown(KeyCode.Space)) return;
        Debug.Log(Time.realtimeSinceStartup);
        Application.CaptureScreenshot(Application.persistentDataPath + "/screen" + Time.realtimeSinceStartup.ToString() + ".png");
    }

    protected override void OnBackClick()
    {
        base.OnBackClick();
        // While the finish popup shows, back leaves for the menu; otherwise it toggles pause.
        if (Finish.activeInHierarchy)
        {
            Application.LoadLevel("Menu");
            return;
        }

        if (MApplication.instance.pause)
        {
            HidePause();
        }
        else
        {
            ShowPause();
        }
    }
}
