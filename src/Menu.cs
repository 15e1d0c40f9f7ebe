/*
 * Runs the main menu. It hooks up the play and settings buttons and starts the Music object if it
 * is silent. On the first play it shows the comic with noise and sepia effects instead of loading
 * Levels.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityStandardAssets.ImageEffects;

public class Menu : MScene
{
    public GameObject Comics;
    public GameObject exitContainer;

    public NoiseAndScratches Noise;
    public SepiaTone Sepia;

    public Button PlayButton;
    public Button SettingsButton;

    // Use this for initialization
    protected override void InitGui()
    {
        base.InitGui();

        PlayButton.onClick.AddListener(PlayClick);
        SettingsButton.onClick.AddListener(SettingClick);

        // The Music object may be absent, so each use is guarded; when present it is moved to the
        // main camera's position.
        if (GameObject.Find("Music") != null &&
            !GameObject.Find("Music").GetComponent<MMusic>().GetComponent<AudioSource>().isPlaying)
        {
            GameObject.Find("Music").GetComponent<MMusic>().play();
        }

        if (GameObject.Find("Music") != null)
        {
            GameObject.Find("Music").transform.position = Camera.main.transform.position;
        }
    }

    public void PlayClick()
    {
        if (MApplication.instance.profile.IsFirstPlay)
        {
            // The flag is cleared before the comic shows, so later presses go straight to Levels.
            MApplication.instance.profile.IsFirstPlay = false;
            Comics.SetActive(true);
            Noise.enabled = true;
            Sepia.enabled = true;
        }
        else
        {
            Application.LoadLevel("Levels");
        }
    }

    public void SettingClick()
    {
        Application.LoadLevel("Settings");
    }

    protected override void OnBackClick()
    {
        base.OnBackClick();
        // Back opens the exit container instead of leaving the scene.
        exitContainer.SetActive(true);
    }
}
