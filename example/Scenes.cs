// The example host's scenes, built in code as the editor's scene files would hold them. Art is blank
// placeholder sprites with names (100 pixels a unit); sounds are blank. The view is 12.8 by 7.2 units.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
    /// <summary>The room each room's creep walks on to: rooms 1 and 2 lead to the office's left door, 9 to its right.</summary>
    static readonly int[] NextRoom = { 0, 0, 0, 1, 2, 3, 9, 6, 7, 0 };

    /// <summary>
    /// The Menu, Levels and Settings names each map to their own builder. Six night names share
    /// BuildNight: three build the RoomA kind and three the RoomB kind.
    /// </summary>
    public static void Register()
    {
        Host.scenes["Menu"] = BuildMenu;
        Host.scenes["Levels"] = BuildLevels;
        Host.scenes["Settings"] = BuildSettings;
        foreach (string night in new[] { "GameAsylum", "GameAcademy", "Game" })
            Host.scenes[night] = () => BuildNight(false);
        foreach (string night in new[] { "GameHell", "GameHorror", "GameBuddy" })
            Host.scenes[night] = () => BuildNight(true);
    }

    static void BuildMenu()
    {
        // In the menu, the one camera is both named UICamera and tagged MainCamera, so Camera.main
        // and Player.Click's UICamera lookup both find it.
        GameObject cam = Cam("UICamera", "MainCamera");
        Menu menu = cam.AddComponent<Menu>();
        menu.Noise = cam.AddComponent<NoiseAndScratches>();
        menu.Sepia = cam.AddComponent<SepiaTone>();
        // Both effects start disabled; Show lists "noise" or "sepia" only once one is enabled.
        menu.Noise.enabled = menu.Sepia.enabled = false;
        // The background sits at z 10, behind the buttons at z 0.
        Picture("Background", null, 0, 0, 6.4f, 3.6f, 10).AddComponent<BackScript>();
        menu.PlayButton = UiButton("PlayButton", null, 0, 0.6f);
        menu.SettingsButton = UiButton("SettingsButton", null, 0, -0.6f);

        // The comic sits at z -1 with a collider covering the whole view. While it is active,
        // Physics2D.Raycast picks the collider with the lowest z, so the comic takes every click
        // ahead of the objects behind it.
        menu.Comics = Picture("Comics", null, 0, 0, 12.8f, 7.2f, -1);
        menu.Comics.AddComponent<BoxCollider2D>().size = new Vector2(12.8f, 7.2f);
        menu.Comics.AddComponent<ComicsScript>()._sprites = Enumerable.Range(1, 3).Select(i => Art("ComicPage" + i, 12.8f, 7.2f)).ToArray();
        menu.Comics.SetActive(false);

        menu.exitContainer = Make("exitContainer");
        RateButton rate = Make("RatePanel", menu.exitContainer, 0, -2.4f).AddComponent<RateButton>();
        rate.fill = Art("StarFill");
        rate.empty = Art("StarEmpty");
        // The stars are placed at x = i - 3, that is -2 to 2, each using the empty-star art.
        rate.stars = Enumerable.Range(1, 5).Select(i => UiButton("Star" + i, rate.gameObject, i - 3, 0, "StarEmpty").gameObject).ToArray();
        menu.exitContainer.SetActive(false);

        GameObject music = Make("Music");
        music.AddComponent<AudioSource>().loop = true;
        music.AddComponent<MMusic>();
        Make("AdsManager").AddComponent<AdsManager>();
    }

    static void BuildLevels()
    {
        Cam("UICamera", "MainCamera");
        Picture("Back", null, 0, 0, 12.8f, 7.2f, 10).AddComponent<MSprite>();
        Sound("UpSnd");
        Sound("DownSnd");
        // The back button sits near the top-left corner; the view's half-size is 6.4 by 3.6.
        Button("BackBtn", null, -5.8f, 3.05f);

        LevelsManager map = Make("LocationMap").AddComponent<LevelsManager>();
        // The locations and their arrows sit at x = 2i - 6, that is -4, -2, 0, 2 and 4, with each
        // arrow 1.2 above its location.
        map.Arrows = Enumerable.Range(1, 5).Select(i => Picture("Arrow" + i, map.gameObject, i * 2 - 6, 1.2f)).ToArray();
        map.LevelButtons = Enumerable.Range(1, 5).Select(i => UiButton("Location" + i, map.gameObject, i * 2 - 6, 0)).ToArray();
        foreach (GameObject arrow in map.Arrows) arrow.SetActive(false);
        // Every location starts non-interactable and every arrow hidden, so Show prints the
        // locations as "off".
        foreach (Button location in map.LevelButtons) location.interactable = false;

        // At z -5 the cover collider, once enabled, is nearer than any other collider in this
        // scene, so it takes the clicks.
        LevelComics comics = Make("LevelComics", null, 0, 0, -5).AddComponent<LevelComics>();
        BoxCollider2D cover = comics.gameObject.AddComponent<BoxCollider2D>();
        cover.size = new Vector2(12.8f, 7.2f);
        cover.enabled = false;
        comics.ComicsImage = Picture("ComicsImage", comics.gameObject, 0, 0, 12.8f, 7.2f);
        comics.FinalImage = Picture("FinalImage", comics.gameObject, 0, 0, 12.8f, 7.2f);
        comics.ComicsImage.SetActive(false);
        comics.FinalImage.SetActive(false);

        Levels grid = Make("LevelGrid").AddComponent<Levels>();
        // The tile is built once in the scene and handed to the grid as grid.tile. Its three stars
        // sit at x -0.4, 0 and 0.4, below centre, and start hidden.
        MLevelButton tile = Button<MLevelButton>("Tile", null, 0, 0, 1.2f, 1.2f);
        tile.stars = Enumerable.Range(1, 3).Select(i => Picture("Star" + i, tile.gameObject, (i - 2) * 0.4f, -0.4f, 0.3f, 0.3f)).ToArray();
        foreach (GameObject star in tile.stars) star.SetActive(false);
        Label("Number", tile.gameObject, 0, 0.1f);
        grid.tile = tile.gameObject;
    }

    static void BuildSettings()
    {
        Cam("UICamera", "MainCamera");
        Sound("UpSnd");
        Sound("DownSnd");
        Button("BackBtn", null, -5.8f, 3.05f);
        Settings settings = Make("Settings").AddComponent<Settings>();
        settings.SoundPanel = Picture("SoundPanel", null, 0, 0.8f, 8, 3);
        settings.SoundPanel.AddComponent<MSprite>();
        Button("MusicBtn", settings.SoundPanel, -3, 0.6f);
        Button("SoundBtn", settings.SoundPanel, -3, -0.6f);
        // Each slider is 4 units wide, and the Slider helper adds its thumb as child 0, which is
        // where MSlider looks for it.
        settings.mslider = Slider("MusicSlider", settings.SoundPanel, 0.8f, 0.6f);
        settings.sslider = Slider("SoundSlider", settings.SoundPanel, 0.8f, -0.6f);

        RateScript rate = Picture("RatePanel", null, 0, -2.4f, 7, 1.6f).AddComponent<RateScript>();
        rate.rateLabel = Label("RateLabel", rate.gameObject, 0, 0.55f, "Rate us:");
        // The rate stars sit at x -2 to 2 along the panel's lower half.
        rate.stars = Enumerable.Range(1, 5).Select(i => Button("RateStar" + i, rate.gameObject, i - 3, -0.2f, 0.8f, 0.8f).gameObject).ToArray();
        foreach (GameObject star in rate.stars)
            Picture("Fill", star, 0, 0, 0.8f, 0.8f).GetComponent<SpriteRenderer>().enabled = false;
    }

    /// <summary>A night: RoomA rooms with creeps already in them, or RoomB rooms where creeps are spawned.</summary>
    static void BuildNight(bool spawned)
    {
        // Here the game's camera carries the MainCamera tag and UICamera is untagged. Camera.main
        // is therefore the night camera, while Player.Click places MButtons through UICamera; both
        // start at the same place and size.
        Game game = Cam("MainCamera", "MainCamera").AddComponent<Game>();
        Cam("UICamera", "Untagged");
        Sound("UpSnd");
        Sound("DownSnd");
        // The pause button sits at the top-right corner, mirroring the hint button at the
        // top-left.
        Button("PauseBtn", null, 5.9f, 3.1f, 0.8f, 0.8f);

        // At z -2 both popups are nearer than the scene's buttons, so their colliders win raycasts
        // while they are shown.
        MPause pause = Make("Pause", null, 0, 0, -2).AddComponent<MPause>();
        (pause.label, pause.menuBtn, pause.resumeBtn, pause.replayBtn) = PopupParts(pause);
        MFinish finish = Make("Finish", null, 0, 0, -2).AddComponent<MFinish>();
        (finish.label, finish.menuBtn, finish.resumeBtn, finish.replayBtn) = PopupParts(finish);
        // The three finish stars sit at x -1, 0 and 1, start hidden, and each has a flash at the
        // same place.
        finish.fillStars = Enumerable.Range(1, 3).Select(i => Picture("FillStar" + i, finish.gameObject, i - 2, 0.3f)).ToArray();
        foreach (GameObject star in finish.fillStars) star.SetActive(false);
        finish.flashs = Enumerable.Range(1, 3).Select(i => Make("Flash" + i, finish.gameObject, i - 2, 0.3f))
            .Select(f => { f.AddComponent<ParticleSystem>(); return f.AddComponent<MyCfxScrip>(); }).ToArray();
        // The game is handed both popups before they are hidden.
        game.Pause = pause.gameObject;
        game.Finish = finish.gameObject;
        pause.gameObject.SetActive(false);
        finish.gameObject.SetActive(false);

        UiManager ui = Make("UiManager").AddComponent<UiManager>();
        ui.ClockLbl = Label("Clock", null, 0, 3.1f);
        GameObject energy = Make("Energy", null, -4.5f, -3.2f);
        if (spawned)
        {
            ProgressScriptB parts = energy.AddComponent<ProgressScriptB>();
            // The ten energy parts sit at x = (i - 5.5) × 0.3, running from -1.35 to 1.35 in steps
            // of 0.3.
            parts.ProgressParts = Enumerable.Range(1, 10).Select(i => Picture("EnergyPart" + i, energy, (i - 5.5f) * 0.3f, 0, 0.25f, 0.4f).GetComponent<SpriteRenderer>()).ToArray();
            ui.Progress = parts;
        }
        else
        {
            ui.Progress = energy.AddComponent<ProgressScript>();
            // This kind of night draws its energy as a 200 by 20 texture shown by a bar renderer.
            // The bar starts with no sprite, at z -0.1 in front of its back.
            ui.Progress.Texture = new Texture2D(200, 20);
            ui.Progress.ProgressBack = Picture("EnergyBack", energy, 0, 0, 3.21f, 0.82f).GetComponent<SpriteRenderer>();
            ui.Progress.ProgressBar = Make("EnergyBar", energy, 0, 0, -0.1f).AddComponent<SpriteRenderer>();
        }

        ui.HintBtn = Button("HintBtn", null, -5.9f, 3.1f, 0.8f, 0.8f);
        // The hint popup is kept as a prefab on the manager, like the spawned screamer and creep.
        GameObject hint = Picture("HintPopup", null, 0, 0, 8, 4, -3);
        hint.isPrefab = true;
        Label("HintText", hint, 0, 0, "Shut a door when a creep comes near it.\nDoors and cameras use energy.");
        ui.HintPopupPref = hint;

        // The door sprite arrays put the open sprite at index 0 and the closed one at index 1.
        // Both doors start with their open art, and the camera button starts with CamOff, index 0
        // of its pair.
        ui.LeftDoorSprites = new[] { Art("LeftDoorOpen", 1.2f, 2.4f), Art("LeftDoorClosed", 1.2f, 2.4f) };
        ui.RightDoorSprites = new[] { Art("RightDoorOpen", 1.2f, 2.4f), Art("RightDoorClosed", 1.2f, 2.4f) };
        ui.Doors = new[] { Button("LeftDoor", null, -5.6f, 0, 1.2f, 2.4f, "LeftDoorOpen"), Button("RightDoor", null, 5.6f, 0, 1.2f, 2.4f, "RightDoorOpen") };
        ui.CamBtnSprites = new[] { Art("CamOff", 1.6f, 0.8f), Art("CamOn", 1.6f, 0.8f) };
        ui.CamBtn = Button("CamBtn", null, 4.5f, -3.1f, 1.6f, 0.8f, "CamOff");
        ui.Scheme = Picture("Scheme", null, 2.5f, -1, 3, 3);
        // The camera buttons form a 3 by 3 grid, with (i - 1) % 3 giving the column and (i - 1) /
        // 3 the row. For example, Cam1 is at (-0.9, 0.9), Cam5 at the scheme's centre and Cam9 at
        // (0.9, -0.9).
        ui.CamButtons = Enumerable.Range(1, 9).Select(i => Button("Cam" + i, ui.Scheme, ((i - 1) % 3 - 1) * 0.9f, (1 - (i - 1) / 3) * 0.9f, 0.7f, 0.7f)).ToArray();
        // The index is read from the digits after "Cam", so "Cam7" gives 7 and the buttons number
        // 1 to 9 like rooms 1 to 9.
        foreach (MButton cam in ui.CamButtons) cam.indexBtn = int.Parse(cam.name.Substring(3));
        ui.Scheme.SetActive(false);
        ui.CamIndicator = Make("CamIndicator", null, 0, 2.4f);
        Label("CamLabel", ui.CamIndicator, 0, 0);
        ui.CamIndicator.SetActive(false);

        // Spawned nights keep a prefab whose child animator starts disabled. The other kind keeps
        // one full-view screamer, hidden.
        if (spawned)
        {
            ui.ScreamerPrefab = Picture("Screamer", null, 0, 0, 6, 6, -1);
            ui.ScreamerPrefab.isPrefab = true;
            Picture("ScreamerAnim", ui.ScreamerPrefab, 0, 0, 6, 6).AddComponent<Animator>().enabled = false;
        }
        else
        {
            ui.Screamer = Picture("Screamer", null, 0, 0, 12.8f, 7.2f, -1);
            ui.Screamer.SetActive(false);
        }
        ui.CreepySnd = Sound("CreepySnd");
        ui.DoorSnd = Sound("DoorSnd");
        ui.CamSnd = Sound("CamSnd");
        ui.NoiseSnd = Sound("NoiseSnd");
        ui.ScreamerSnd = Sound("ScreamerSnd");
        ui.Rooms = Rooms(spawned);
    }

    /// <summary>Rooms side by side, Rooms[0] the office; the far end of each chain holds or spawns the creeps.</summary>
    static Room[] Rooms(bool spawned)
    {
        GameObject creep = null;
        if (spawned)
        {
            creep = Picture("Creep", null, 0, 0, 2, 4);
            creep.isPrefab = true;
            Picture("CreepAnim", creep, 0, 0, 2, 4).AddComponent<Animator>().enabled = false;
        }

        var rooms = new Room[NextRoom.Length];
        for (int i = 0; i < rooms.Length; i++)
        {
            // Room i sits at x = 20i, so rooms are spread 20 units apart, wider than the 12.8-unit
            // view, and each fills one view at z 10.
            GameObject go = Picture("Room" + i, null, 20 * i, 0, 12.8f, 7.2f, 10);
            // Room 0 is never a far end. Any other room is one when no entry of NextRoom points at
            // it; with the table above, that is rooms 4, 5 and 8.
            bool farEnd = i > 0 && !NextRoom.Contains(i);
            if (spawned)
            {
                // The office becomes FirstRoomB, the far ends LastRoomB, and every other room a
                // plain RoomB.
                RoomB room = i == 0 ? go.AddComponent<FirstRoomB>() : farEnd ? go.AddComponent<LastRoomB>() : go.AddComponent<RoomB>();
                room.RoomIndex = i;
                // Each room gets three creep positions, whose z grows from 0.5 to 1.25 as they
                // move lower on the screen.
                room.Positions = new[] { new Vector3(-3, -1, 0.5f), new Vector3(0, -1.5f, 0.75f), new Vector3(3, -2, 1.25f) };
                // Every room shares the one creep prefab; it is null in nights that do not spawn.
                room.CreepPrefabs = new Object[] { creep };
                rooms[i] = room;
            }
            else
            {
                RoomA room = i == 0 ? go.AddComponent<FirstRoom>() : go.AddComponent<RoomA>();
                room.RoomIndex = i;
                // Each room has its own three position sprites, named for example Room4Creep1 to
                // Room4Creep3.
                room.Positions = Enumerable.Range(1, 3).Select(k => Art("Room" + i + "Creep" + k, 2, 4)).ToArray();
                room.Creep = Make("Creep", go, 0, -1, -0.1f).AddComponent<SpriteRenderer>();
                // Only far-end rooms start with a creep showing, at its first position; every
                // other room's creep renderer starts with no sprite.
                room.Creep.sprite = farEnd ? room.Positions[0] : null;
                rooms[i] = room;
            }
        }
        // Links are set in a second pass because a room can lead to one built after it, such as
        // room 6 leading to room 9. The office is skipped because it leads nowhere.
        for (int i = 1; i < rooms.Length; i++)
        {
            if (spawned) ((RoomB)rooms[i]).NextRoom = rooms[NextRoom[i]];
            else ((RoomA)rooms[i]).NextRoom = rooms[NextRoom[i]];
        }
        return rooms;
    }

    /// <summary>The backing, label and menu, resume and replay buttons that the pause and finish popups share.</summary>
    static (MLabel, MButton, MButton, MButton) PopupParts(MScene popup)
    {
        GameObject go = popup.gameObject;
        // The backing is named after the popup, as "PauseBack" or "FinishBack". Both popups get
        // buttons with the same three names, so a name alone does not tell which popup a button
        // belongs to.
        popup.back = Picture(go.name + "Back", go, 0, 0, 8, 5);
        popup.back.AddComponent<MSprite>();
        return (Label(go.name + "Label", go, 0, 1.5f), Button("MenuBtn", go, -2, -1.2f), Button("ResumeBtn", go, 0, -1.2f), Button("ReplayBtn", go, 2, -1.2f));
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        // The position is set after parenting, so x, y and z are relative to the parent.
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static Sprite Art(string name, float width = 1, float height = 1)
    {
        // Texture and rect are sized at 100 pixels a unit, so a 12.8 by 7.2 picture gives 1280 by
        // 720. The name is set afterwards because Sprite.Create leaves it empty.
        Sprite sprite = Sprite.Create(new Texture2D((int)(width * 100), (int)(height * 100)), new Rect(0, 0, width * 100, height * 100), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    static GameObject Picture(string name, GameObject parent, float x, float y, float width = 1, float height = 1, float z = 0)
    {
        GameObject go = Make(name, parent, x, y, z);
        go.AddComponent<SpriteRenderer>().sprite = Art(name, width, height);
        return go;
    }

    static T Button<T>(string name, GameObject parent, float x, float y, float width = 1, float height = 1, string art = null) where T : MButton, new()
    {
        GameObject go = Make(name, parent, x, y);
        go.AddComponent<SpriteRenderer>().sprite = Art(art ?? name, width, height);
        // The collider keeps its default size, which is 1 by 1 here whatever width and height are.
        // Player.Click's FX is therefore measured across 1 unit times scale.
        go.AddComponent<BoxCollider2D>();
        return go.AddComponent<T>();
    }

    static MButton Button(string name, GameObject parent, float x, float y, float width = 1, float height = 1, string art = null)
    {
        return Button<MButton>(name, parent, x, y, width, height, art);
    }

    static Button UiButton(string name, GameObject parent, float x, float y, string art = null)
    {
        GameObject go = Make(name, parent, x, y);
        // UI buttons get a 1-unit image and no collider; Player.Click presses them through
        // Host.Click instead.
        go.AddComponent<Image>().sprite = Art(art ?? name);
        return go.AddComponent<Button>();
    }

    static MSlider Slider(string name, GameObject parent, float x, float y)
    {
        GameObject go = Picture(name, parent, x, y, 4, 0.4f);
        // The collider matches the 4 by 0.4 bar, so a press anywhere along it reaches MSlider. The
        // thumb is the first child added, which is where MSlider looks for it.
        go.AddComponent<BoxCollider2D>().size = new Vector2(4, 0.4f);
        Picture(name + "Thumb", go, 0, 0, 0.3f, 0.5f, -0.1f);
        return go.AddComponent<MSlider>();
    }

    static MLabel Label(string name, GameObject parent, float x, float y, string text = "")
    {
        GameObject go = Make(name, parent, x, y, -0.1f);
        // A plain Renderer is added so MUIComponent's width and height find one. Having no sprite,
        // it measures 0 by 0 in Renderer.bounds.
        go.AddComponent<Renderer>();
        go.AddComponent<tk2dTextMesh>().text = text;
        return go.AddComponent<MLabel>();
    }

    static MSound Sound(string name)
    {
        GameObject go = Make(name);
        // The AudioSource goes on first because MSound's Awake fetches it to apply the shared
        // volume.
        go.AddComponent<AudioSource>();
        return go.AddComponent<MSound>();
    }

    static GameObject Cam(string name, string tag)
    {
        GameObject go = Make(name, null, 0, 0, -10);
        go.tag = tag;
        // An orthographic size of 3.6 gives a view 7.2 units tall, which is 12.8 wide at a 16:9
        // screen.
        go.AddComponent<Camera>().orthographicSize = 3.6f;
        return go;
    }
}
