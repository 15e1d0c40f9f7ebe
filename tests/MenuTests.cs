/*
 * Plays the Menu and Settings scenes. It checks the music starting and surviving scene loads, the
 * exit prompt, and the opening comic with its camera effects. It checks the volume sliders and
 * toggles saved into the profile, the rating stars, and the cancelled press of MButton. Commands
 * are chained through Do, so each step runs on whatever scene the previous one left loaded.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MenuStartsTheMusicShowsTheComicOnceOpensSettingsAndTheExitPrompt()
    {
        Player.Start("Menu");
        Assert.True(Find<AudioSource>("Music").isPlaying);
        Do("key Escape");
        Assert.NotNull(GameObject.Find("exitContainer"));
        // The exit prompt opened by Escape does not block PlayButton, which shows the comic with
        // noise and sepia on the UI camera.
        Do("click PlayButton");
        Assert.NotNull(GameObject.Find("Comics"));
        Assert.True(Find<NoiseAndScratches>("UICamera").enabled && Find<SepiaTone>("UICamera").enabled);
        Do("click SettingsButton");
        Assert.Equal("Settings", Application.loadedLevelName);
        Do("key Escape", "click PlayButton");
        Assert.Equal("Levels", Application.loadedLevelName);
    }

    [Fact]
    public void OpeningComicTurnsItsPagesAndThenLoadsTheMap()
    {
        Player.Start("Menu");
        Do("click PlayButton");
        Assert.Equal("ComicPage1", SpriteOf("Comics"));
        Do("click Comics");
        Assert.Equal("ComicPage2", SpriteOf("Comics"));
        Do("click Comics", "click Comics");
        Assert.Equal("Levels", Application.loadedLevelName);
    }

    [Fact]
    public void SettingsSlidersAndButtonsSetAndSaveTheVolumes()
    {
        Player.Start("Settings");
        Do("click MusicSlider 0.25", "click SoundSlider 0.75");
        Assert.Equal(0.25, MMusic.volume, 2);
        Assert.Equal(0.25, profile.musicVolume, 2);
        Assert.Equal(0.75, Find<AudioSource>("UpSnd").volume, 2);
        Assert.Equal(0.75, profile.soundVolume, 2);
        // MusicBtn toggles: the first click saves a music volume of 0, and the second brings the
        // music back to 1. SoundBtn then mutes the sounds.
        Do("click MusicBtn");
        Assert.Equal(0, profile.musicVolume);
        Do("click MusicBtn", "click SoundBtn");
        Assert.Equal(1, MMusic.volume);
        Assert.Equal(0, Find<AudioSource>("UpSnd").volume);
        Assert.Equal(0, profile.soundVolume);
        Do("click BackBtn");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void RatingStarsSaveTheRatingFillUpToItAndTheFifthOpensTheStorePage()
    {
        // The store address comes from the AppURL text resource. A fifth star is proven by finding
        // that address in what the game prints.
        string store = (Resources.Load("AppURL") as TextAsset).text.Trim();
        Player.Start("Settings");
        Do("wait 0.2", "click RateStar3");
        Assert.Equal(3, profile.rating);
        Assert.True(GameObject.Find("RateStar3").transform.GetChild(0).GetComponent<Renderer>().enabled);
        Assert.False(GameObject.Find("RateStar4").transform.GetChild(0).GetComponent<Renderer>().enabled);
        Assert.Contains(store, Printed(() => Do("click RateStar5")));

        Player.Start("Menu");
        Do("key Escape", "click Star2");
        Assert.Equal(2, profile.rating);
        Assert.Equal(new[] { "StarFill", "StarFill", "StarEmpty", "StarEmpty", "StarEmpty" }, Enumerable.Range(1, 5).Select(i => Find<Image>("Star" + i).sprite.name));
        Assert.Contains(store, Printed(() => Do("click Star5")));
        Assert.Equal(5, profile.rating);
    }

    [Fact]
    public void BackgroundFillsTheCamerasView()
    {
        Player.Start("Menu");
        Bounds view = Find<SpriteRenderer>("Background").bounds;
        Assert.Equal(12.8, view.size.x, 3);
        Assert.Equal(7.2, view.size.y, 3);
    }

    [Fact]
    public void OneMusicPerNameSurvivesSceneLoadsAlsoAfterANightDestroyedIt()
    {
        Player.Start("Menu");
        Player.Start("GameAsylum");
        // GameAsylum leaves no Music object, yet returning to Menu makes a playing one, and
        // Settings keeps that same instance.
        Assert.Null(GameObject.Find("Music"));
        Player.Start("Menu");
        AudioSource music = Find<AudioSource>("Music");
        Assert.True(music.isPlaying);
        Player.Start("Settings");
        Assert.Same(music, Find<AudioSource>("Music"));
        MMusic.volume = 0.5f;
        Assert.Equal(0.5f, music.volume);
        // stop acts on one music by name and stopAll on every one. The volume setter reaches the
        // live source at once.
        MMusic.stop("Music");
        Assert.False(music.isPlaying);
        music.Play();
        MMusic.stopAll();
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void AButtonPressThatLeavesTheButtonIsCancelledAndNeverClicks()
    {
        Player.Start("Settings");
        MButton button = Find<MButton>("MusicBtn");
        int pressed = 0, released = 0;
        button.onDown = a => pressed++;
        button.onClick = a => released++;
        Do("click MusicBtn");
        Assert.Equal(1, released);

        // The mouse is held over the button for one frame, which counts a press but no click. It
        // is then dragged to the screen corner while still held. Releasing there must not click,
        // and the scale goes back to its base.
        Input.mousePosition = Find<Camera>("UICamera").WorldToScreenPoint(button.transform.position);
        Host.mouseHeld = true;
        Host.Step(Player.Frame);
        // pressed is 2 because the earlier click also went through onDown.
        Assert.Equal((2, 1), (pressed, released));
        Input.mousePosition = Vector3.zero;
        Host.Step(Player.Frame);
        Host.mouseHeld = false;
        Do("wait 1");
        Assert.Equal(1, released);
        Assert.Equal(button.baseScale.x, button.scaleX);
    }
}
