/*
 * Plays the GameAsylum and GameHell nights and the Game scene. It covers the clock, the energy
 * that doors and cameras drain, creeps moving room to room and scaring through an open door, the
 * pause and finish popups, and the nights and locations saved in the profile. Helpers read the bar
 * width, the live creeps and the screamer sound. WaitUntil steps frames until a state is reached,
 * so timings rest on the seeded Random set by Play.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class NightTests : Play
{
    /// <summary>
    /// Width of the energy bar sprite in pixels, truncated to an int; it shrinks as energy drains.
    /// </summary>
    static int Bar() { return (int)Find<ProgressScript>("Energy").ProgressBar.sprite.rect.width; }

    static Transform[] Creeps() { return Named("Creep(Clone)").Select(g => g.transform).ToArray(); }

    static bool Scared() { return Find<AudioSource>("ScreamerSnd").isPlaying; }

    /// <summary>Both doors shut until the asylum's creeps are gone, then open to the end of the night.</summary>
    static void SurviveNight() { Do("click LeftDoor", "click RightDoor", "wait 130", "click LeftDoor", "click RightDoor", "wait 231"); }

    [Fact]
    public void ANightRunsItsClockEnergyDoorsCamerasAdsAndHint()
    {
        Player.Start("Menu");
        Player.Start("GameAsylum");
        Assert.Equal("Night 1 0:00", Text("Clock"));
        Do("click LeftDoor", "click RightDoor");
        Assert.Equal("LeftDoorClosed", SpriteOf("LeftDoor"));
        Do("wait 60");
        Assert.Equal("Night 1 1:00", Text("Clock"));
        // With both doors shut for 60 s, the bar falls into the range 150 to 160.
        Assert.InRange(Bar(), 150, 160);

        Do("click CamBtn", "click Cam4");
        Assert.Equal("CamOn", SpriteOf("CamBtn"));
        Assert.Equal("Cam 4", Text("CamLabel"));
        Assert.Equal(Find<Transform>("Room4").position.x, Camera.main.transform.position.x);
        // Twenty-eight camera switches across cams 1 to 9 print no interstitial, and the
        // twenty-ninth prints one.
        Assert.DoesNotContain("interstitial", Printed(() => { for (int i = 0; i < 28; i++) Do("click Cam" + (i % 9 + 1)); }));
        Assert.Contains("interstitial", Printed(() => Do("click Cam1")));
        Do("click HintBtn");
        Assert.NotNull(GameObject.Find("HintPopup(Clone)"));
    }

    [Fact]
    public void AsylumCreepsWalkThroughTheirRoomsAndAShutDoorStopsThem()
    {
        Player.Start("GameAsylum");
        // Room 4 is far and room 2 near on the creep's way. The creep shows at far position 2,
        // then leaves far and appears at near position 0.
        RoomA far = (RoomA)UiManager.Instance.Rooms[4], near = (RoomA)UiManager.Instance.Rooms[2];
        Assert.True(WaitUntil(() => far.Creep.sprite == far.Positions[2], 60));
        Assert.True(Find<AudioSource>("CreepySnd").isPlaying);
        Assert.True(WaitUntil(() => near.Creep.sprite == near.Positions[0], 30));
        Assert.Null(far.Creep.sprite);
        // Shutting the left door makes the near room's creep vanish without a scare.
        Do("click LeftDoor");
        Assert.True(WaitUntil(() => near.Creep.sprite == null, 30));
        Assert.False(Scared());
    }

    [Fact]
    public void HellCreepsSpawnStepThroughPositionsAndScalesAnimateAndWalkOn()
    {
        Player.Start("GameHell");
        Transform creep = null;
        Assert.True(WaitUntil(() => (creep = Creeps().FirstOrDefault()) != null, 200));
        RoomB room = creep.parent.GetComponent<LastRoomB>();
        // A new creep starts at half scale. When its animator turns on, it has grown to 1.25 and
        // stepped to local x 3. Soon after it is destroyed, and a creep appears under the next
        // room.
        Assert.Equal(0.5f, creep.localScale.x);
        Assert.True(WaitUntil(() => creep.GetChild(0).GetComponent<Animator>().enabled, 90));
        Assert.Equal(1.25f, creep.localScale.x);
        Assert.Equal(3, creep.localPosition.x);
        Assert.True(Find<AudioSource>("CreepySnd").isPlaying);
        Assert.True(WaitUntil(() => !creep, 30));
        Assert.Contains(Creeps(), c => c.parent == room.NextRoom.transform);
    }

    [Fact]
    public void NightsCountUpToSevenThenTheLocationAdvancesWithItsComicAndStartsOverAfterTheFifth()
    {
        Player.Start("Levels");
        profile.Night = 6;
        Player.Start("GameAsylum");
        // Surviving night 6 saves night 7. Surviving night 7 wraps to night 1, moves to location 2
        // and shows its comic.
        SurviveNight();
        Assert.Contains("The 6th night is over.", Text("FinishLabel"));
        Assert.Equal(7, profile.Night);

        Player.Start("GameAsylum");
        SurviveNight();
        Assert.Equal(1, profile.Night);
        Assert.Equal(2, profile.GameLevel);
        Assert.NotNull(GameObject.Find("ComicsImage"));
        Do("click LevelComics");
        Assert.Equal("Levels", Application.loadedLevelName);

        // At location 5, night 7, the location wraps back to 1 and the final image shows.
        profile.GameLevel = 5;
        profile.Night = 7;
        Player.Start("GameAsylum");
        SurviveNight();
        Assert.Equal(1, profile.GameLevel);
        Assert.NotNull(GameObject.Find("FinalImage"));
    }

    [Fact]
    public void ACreepThroughAnOpenDoorScaresAndThreeSecondsLaterThePlayerIsDead()
    {
        Player.Start("GameAsylum");
        // With no door shut a creep gets through within 120 s, and death follows between 2.9 and
        // 3.1 s after the screamer.
        Assert.True(WaitUntil(() => GameObject.Find("Screamer") != null, 120));
        Assert.True(Scared());
        Do("wait 2.9");
        Assert.Null(GameObject.Find("Finish"));
        Do("wait 0.2");
        Assert.Equal("You're dead.", Text("FinishLabel"));
    }

    [Fact]
    public void PauseButtonAndBackKeyPauseAndThePopupResumesReplaysAndGoesToTheMenu()
    {
        Player.Start("GameAsylum");
        Do("click PauseBtn");
        Assert.Equal("Pause", Text("PauseLabel"));
        Assert.Equal(0, Time.timeScale);
        Do("key Escape");
        Assert.Null(GameObject.Find("Pause"));
        Do("key Escape", "click ResumeBtn");
        Assert.Null(GameObject.Find("Pause"));
        Assert.Equal(1, Time.timeScale);
        Do("click PauseBtn", "click ReplayBtn");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("Pause"));
        Do("click PauseBtn", "click MenuBtn");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void PauseStopsTheClockAndTheEnergyAndResumeStartsThemAgain()
    {
        Player.Start("GameAsylum");
        Do("click LeftDoor", "click RightDoor", "click PauseBtn");
        int bar = Bar();
        // The 100 s wait runs while paused, so the clock and the bar stay as they were.
        Do("wait 100");
        Assert.Equal("Night 1 0:00", Text("Clock"));
        Assert.Equal(bar, Bar());
        Do("click ResumeBtn", "wait 60");
        Assert.Equal("Night 1 1:00", Text("Clock"));
        Assert.True(Bar() < bar);
    }

    [Fact]
    public void FinishPopupShowsTheResultAStarASecondWithAFlashAndSavesAWin()
    {
        Player.Start("Game");
        MApplication.instance.currentLevel = 2;
        // Winning level 2 with 2 stars saves those stars and raises levels won to 3. The filled
        // stars then appear one a second, the first with its flash.
        Camera.main.GetComponent<Game>().Complete(true, 2);
        Assert.Equal("You won!", Text("FinishLabel"));
        Assert.Equal(2, profile.getStars(2));
        Assert.Equal(3, profile.levels);
        Do("wait 1.1");
        Assert.NotNull(GameObject.Find("FillStar1"));
        Assert.Null(GameObject.Find("FillStar2"));
        Assert.True(Find<ParticleSystem>("Flash1").isPlaying);
        Do("wait 1");
        Assert.NotNull(GameObject.Find("FillStar2"));

        Do("click ReplayBtn");
        Assert.Null(GameObject.Find("Finish"));
        Camera.main.GetComponent<Game>().Complete(false, 0);
        Assert.Equal("You lost.", Text("FinishLabel"));
        Do("key Escape");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void SpaceSavesAScreenshot()
    {
        Player.Start("GameAsylum");
        Do("key Space");
        // The screenshot lands in the test's own temporary persistentDataPath, so exactly one file
        // is expected.
        Assert.Single(Directory.GetFiles(Application.persistentDataPath, "screen*.png"));
    }

    [Theory]
    [InlineData("GameAsylum")]
    [InlineData("GameHell")]
    public void EnergyDrainsByWhatIsOnAndWhenItIsGoneTheDoorsOpenTheCameraGoesOffAndNothingSwitches(string night)
    {
        Player.Start(night);
        // 0.2 a second idle, 1 a door and 0.8 the camera: 300 are left after 100 s, which last 136 s
        // more once the camera is off.
        Do("click LeftDoor", "click RightDoor", "click CamBtn", "wait 100", "click CamBtn", "wait 135");
        // At 235 s a little energy is left and the right door is still shut. By 238 s it is gone:
        // both doors open, and clicks switch neither the camera nor a door.
        Assert.Equal("RightDoorClosed", SpriteOf("RightDoor"));
        Do("wait 3");
        Assert.Equal("LeftDoorOpen", SpriteOf("LeftDoor"));
        Assert.Equal("RightDoorOpen", SpriteOf("RightDoor"));
        Do("click CamBtn", "click LeftDoor");
        Assert.Equal("CamOff", SpriteOf("CamBtn"));
        Assert.Equal("LeftDoorOpen", SpriteOf("LeftDoor"));
    }

    [Theory]
    [InlineData("GameAsylum")]
    [InlineData("GameHell")]
    public void ACreepFromRoomOneOrTwoMeetsTheLeftDoorAndFromNineTheRightOneAndOnlyAnOpenDoorScares(string night)
    {
        Player.Start(night);
        Do("click LeftDoor");
        // CreepEnter gets the creep's source room. Rooms 1 and 2 meet the left door and room 9 the
        // right one, so with the left door shut only 9 scares, and the reverse holds with the
        // right door shut.
        UiManager.Instance.Rooms[0].CreepEnter(1);
        UiManager.Instance.Rooms[0].CreepEnter(2);
        Assert.False(Scared());
        UiManager.Instance.Rooms[0].CreepEnter(9);
        Assert.True(Scared());

        Player.Start(night);
        Do("click RightDoor");
        UiManager.Instance.Rooms[0].CreepEnter(9);
        Assert.False(Scared());
        UiManager.Instance.Rooms[0].CreepEnter(1);
        Assert.True(Scared());
    }

    [Fact]
    public void LastRoomNeverSpawnsAtAChanceOfZero()
    {
        Scenes.Register();
        Application.LoadLevel("GameHell");
        Host.Step(Player.Frame);
        // SpawnChance is set after GameHell's first frame, and then 3000 one-second steps must
        // spawn no creep.
        UiManager.Instance.SpawnChance = 0;
        for (int i = 0; i < 3000; i++) Host.Step(1);
        Assert.Empty(Creeps());
    }

    [Fact]
    public void EnergyPartsShowTheEnergyRoundedToTheNearestPartHalvesToEven()
    {
        Player.Start("GameHell");
        ProgressScriptB energy = Find<ProgressScriptB>("Energy");
        // There are ten parts. 0.25 gives 2.5 parts, rounded half to even to 2. 0.15 gives 1.5,
        // rounded to 2, and 0.55 gives 5.5, rounded to 6.
        Assert.Equal(new[] { 0, 2, 2, 6, 10 }, new[] { 0, 0.15f, 0.25f, 0.55f, 1 }.Select(p =>
        {
            energy.SetProgress(p);
            return energy.ProgressParts.Count(part => part.enabled);
        }));
    }
}
