/*
 * Runs one night of the game scene. A countdown clock advances one hour every 60 seconds, and an
 * energy pool drains each frame at a rate that grows while doors are closed or the camera view is
 * on. Start wires the door, camera and hint buttons; their handlers change _totalEnergyCost and
 * the room's door flags, while Update spends energy and ends the night after six hours.
 * ShowScreamer and NoEnergyLeft are the failure paths. The Game component found in Awake sits on
 * the main camera, so moving its transform moves the view between rooms.
 */
using UnityEngine;

public class UiManager : MonoBehaviour
{
    public MLabel ClockLbl; 
    public  ProgressScript Progress;
    /// <summary>
    /// Set in Awake, so other scripts can reach this manager without holding a reference to it.
    /// </summary>
    public static UiManager Instance { get; set; } 
    public MButton HintBtn;
    public Object HintPopupPref;
    public MButton[] Doors;
    public Sprite[] LeftDoorSprites;
    public Sprite[] RightDoorSprites;
    public Room[] Rooms;
    public MButton CamBtn;
    public Sprite[] CamBtnSprites;
    public MButton[] CamButtons;
    public GameObject CamIndicator;
    public GameObject Scheme;
    private bool IsCamOn;
    public GameObject Screamer;
    public GameObject ScreamerPrefab;
    /// <summary>
    /// Overwritten in Awake from the profile, so a value set in the Inspector has no effect at run
    /// time.
    /// </summary>
    public float SpawnChance;
    public MSound CreepySnd;
    public MSound DoorSnd;
    public MSound CamSnd;
    public MSound NoiseSnd;
    public MSound ScreamerSnd;

    /// <summary>
    /// Energy starts at 600 and drains by _totalEnergyCost per second. With only the 0.2 base cost
    /// it would last 3000 seconds, well past the 360-second night of six 60-second hours.
    /// </summary>
    private const int MaxEnergyCount = 600;
    private float _currentEnergyCount;
    private const int HoursCount = 6;
    private const int HourLength = 60;
    private int _currentHour = 0;
    private float _timeCounter;
    
    private Game _game;
    private int _currentCamClicksCount;
    private bool _isFinished;
    /// <summary>
    /// Per-second costs added to _totalEnergyCost while a door is closed or the camera view is on.
    /// Example: both doors closed with cameras on gives 0.2 + 1 + 1 + 0.8 = 3.0, so a full 600
    /// lasts 200 seconds.
    /// </summary>
    private const float DoorEnergyCost=1f;
    private const float CamEnergyCost = 0.8f;
    private float _totalEnergyCost;

    /// <summary>
    /// Indexed by night number minus one, with seven entries for nights 1 to 7.
    /// </summary>
    private string[] _finishTexts = new[]
    {
        "Congratulations! \n The 1st night is over. \n But not the game.......",
        "Well done! \n You are still alive. \n And it was the 2nd night.",
        "The 3rd night is over, \n but not our party!",
        "The 4th night is OVER!",
        "Did you have fun last night? \n It was the 5th night.",
        "They are still there, \n waiting for you. \n One more night. \n The 6th night is over.",
        "Dude, you did it! \n The 7th night, \n it was the 7th night.",
    };

    private void Awake()
    {
        Instance = this;
        // Game is taken from the main camera, so later moves of _game.transform pan that camera.
        _game = Camera.main.GetComponent<Game>();
        // Example: a profile levels value of 2 gives 0.3 + 0.2 = 0.5.
        SpawnChance = 0.3f + MApplication.instance.profile.levels*0.1f;
    }

    /// <summary>
    /// Scales each room so its rendered bounds match the orthographic camera's view. Example: size
    /// 5 and aspect 1.6 give a view 10 high and 16 wide, so a sprite 8 wide and 5 high gets scale 2
    /// by 2.
    /// </summary>
    private void ResizeRoomBacks()
    {
        float cameraHeight = Camera.main.orthographicSize * 2;
        float cameraWidth = cameraHeight * Camera.main.aspect;

        foreach (Room room in Rooms)
        {
            float scaleX = cameraWidth / room.GetComponent<Renderer>().bounds.size.x;
            float scaleY = cameraHeight / room.GetComponent<Renderer>().bounds.size.y;
            room.transform.localScale = new Vector3(scaleX, scaleY, 1);
        }

        // Room 0 sits at the origin, which is where the camera returns whenever the camera view
        // closes.
        Rooms[0].transform.position = new Vector3(0, 0, 0);
    }

    private void Start()
    {
        ResizeRoomBacks();

        var music = GameObject.Find("Music");
		if(music)
	        Destroy(music);

        // Resets every value that Update relies on. The 0.2 base cost applies even with both doors
        // open and the cameras off.
        _totalEnergyCost = 0.2f;
        _timeCounter = HourLength;
        IsCamOn = false;
        _currentHour = 0;
        _currentEnergyCount = MaxEnergyCount;
        Progress.SetProgress(_currentEnergyCount / MaxEnergyCount);
        SetClock();

        // Left door handler, ignored once energy is gone. Scenes GameBuddy, GameHell and
        // GameHorror use a FirstRoomB as room 0 and other scenes use a FirstRoom, so the cast must
        // match the scene or it yields null. Closing adds DoorEnergyCost to the drain and opening
        // removes it; sprite 0 is open and sprite 1 is closed.
        Doors[0].onClick = (a) =>
                               {
                                   if( _currentEnergyCount <=0)
                                       return;

								   DoorSnd.play();

                                   if (Application.loadedLevelName == "GameBuddy" || Application.loadedLevelName == "GameHell" || Application.loadedLevelName == "GameHorror")
                                   {
                                       if ((Rooms[0] as FirstRoomB).IsLeftClosed)
                                       {
                                           _totalEnergyCost -= DoorEnergyCost;
                                           (Rooms[0] as FirstRoomB).IsLeftClosed = false;
                                           Doors[0].GetComponent<SpriteRenderer>().sprite = LeftDoorSprites[0]; //Open
                                       }
                                       else
                                       {
                                           _totalEnergyCost += DoorEnergyCost;
                                           (Rooms[0] as FirstRoomB).IsLeftClosed = true;
                                           Doors[0].GetComponent<SpriteRenderer>().sprite = LeftDoorSprites[1]; //Closed
                                       }
                                   }
                                   else
                                   {
                                       if ((Rooms[0] as FirstRoom).IsLeftClosed)
                                       {
                                           _totalEnergyCost -= DoorEnergyCost;
                                           (Rooms[0] as FirstRoom).IsLeftClosed = false;
                                           Doors[0].GetComponent<SpriteRenderer>().sprite = LeftDoorSprites[0]; //Open
                                       }
                                       else
                                       {
                                           _totalEnergyCost += DoorEnergyCost;
                                           (Rooms[0] as FirstRoom).IsLeftClosed = true;
                                           Doors[0].GetComponent<SpriteRenderer>().sprite = LeftDoorSprites[1]; //Closed
                                       }
                                   }
                               };

        // Same toggle as the left door, using IsRightClosed and RightDoorSprites.
        Doors[1].onClick = (a) =>
        {
            if ( _currentEnergyCount <= 0)
                return;

			DoorSnd.play();

            if (Application.loadedLevelName == "GameBuddy" || Application.loadedLevelName == "GameHell" || Application.loadedLevelName == "GameHorror")
            {
                if ((Rooms[0] as FirstRoomB).IsRightClosed)
                {
                    _totalEnergyCost -= DoorEnergyCost;
                    (Rooms[0] as FirstRoomB).IsRightClosed = false;
                    Doors[1].GetComponent<SpriteRenderer>().sprite = RightDoorSprites[0];//Open
                }
                else
                {
                    _totalEnergyCost += DoorEnergyCost;
                    (Rooms[0] as FirstRoomB).IsRightClosed = true;
                    Doors[1].GetComponent<SpriteRenderer>().sprite = RightDoorSprites[1]; //Closed
                }
            }
            else
            {
                if ((Rooms[0] as FirstRoom).IsRightClosed)
                {
                    _totalEnergyCost -= DoorEnergyCost;
                    (Rooms[0] as FirstRoom).IsRightClosed = false;
                    Doors[1].GetComponent<SpriteRenderer>().sprite = RightDoorSprites[0]; //Open
                }
                else
                {
                    _totalEnergyCost += DoorEnergyCost;
                    (Rooms[0] as FirstRoom).IsRightClosed = true;
                    Doors[1].GetComponent<SpriteRenderer>().sprite = RightDoorSprites[1]; //Closed
                }
            }
        };

        // Toggles the camera view. Turning it on adds CamEnergyCost, shows Scheme and highlights
        // only the first camera button, but does not move the view. Turning it off re-enables the
        // doors, stops the noise loop, removes the cost and pans back to room 0 at the origin.
        CamBtn.onClick = (a) =>
                             {
                                 if ( _currentEnergyCount <= 0)
                                     return;

                                 CamSnd.play();

								 if (!IsCamOn)
                                 {
                                     IsCamOn = true;
                                     _totalEnergyCost += CamEnergyCost;
                                     Scheme.SetActive(true);
                                     CamBtn.GetComponent<SpriteRenderer>().sprite = CamBtnSprites[1];
                                     foreach (MButton camButton in CamButtons)
                                     {
                                         camButton.GetComponent<SpriteRenderer>().enabled = false;
                                     }
                                     CamButtons[0].GetComponent<SpriteRenderer>().enabled = true;
                                 }
                                 else
                                 {
                                     EnableDoors(true);
                                     NoiseSnd.stop();
                                     IsCamOn = false;
                                     _totalEnergyCost -= CamEnergyCost;
                                     Scheme.SetActive(false);
                                     CamBtn.GetComponent<SpriteRenderer>().sprite = CamBtnSprites[0];
                                     _game.transform.position = Vector2.zero;
                                     CamIndicator.SetActive(false);
                                 }
                             };

        foreach (MButton camButton in CamButtons)
        {
            // Copying the loop variable gives each lambda its own button instead of one shared
            // iteration variable.
            MButton button = camButton;

			camButton.onClick = (a) =>
			{
                // Counts the click toward the ad threshold, then disables the door colliders so
                // doors can't be toggled while a camera is shown.
                CheckCamClicksCount();
				EnableDoors(false);
								   
				CamSnd.play();								   
				NoiseSnd.play();

                foreach (MButton cam in CamButtons)
                {
                    cam.GetComponent<SpriteRenderer>().enabled = false;
                }
                button.GetComponent<SpriteRenderer>().enabled = true;
                // Pans the camera to the room at the button's indexBtn, so Rooms and indexBtn must
                // line up. The label shows that same index, for example Cam 2.
                _game.transform.position = new Vector2(Rooms[button.indexBtn].transform.position.x, Rooms[button.indexBtn].transform.position.y);
                CamIndicator.SetActive(true);
                CamIndicator.transform.GetChild(0).GetComponent<MLabel>().text = "Cam " + button.indexBtn;
            };
        }
        HintBtn.onClick = (a) =>
                              {

                                  Instantiate(HintPopupPref);
                              };
    }

    /// <summary>
    /// Once _isFinished is set, by the night ending or by ShowScreamer, both the clock and the
    /// energy drain stop.
    /// </summary>
    private void Update()
    {
        if (_isFinished)
        {
            return;
        }

        _timeCounter -= Time.deltaTime;
        // Each time the countdown reaches zero an hour passes, and after hour 6 the night ends.
        if (_timeCounter <= 0)
        {
            _timeCounter = HourLength;
            _currentHour++;
            SetClock();
            if (_currentHour >= HoursCount)
            {
                _isFinished = true;
                // A night up to 6 advances the profile and shows that night's text. A later night
                // resets Night to 1 and moves to the next GameLevel, or wraps GameLevel back to 1
                // with the final comics once it is 5 or more.
                if (MApplication.instance.profile.Night <= 6)
                {
                    MApplication.instance.profile.Night++;
                    // The text index comes from _game.NumberOfNight, not from the profile value
                    // just incremented.
                    _game.ShowFinish(_finishTexts[_game.NumberOfNight-1]);
                }
                else
                {
                    MApplication.instance.profile.Night = 1;
                    if (MApplication.instance.profile.GameLevel <= 4)
                    {
                        MApplication.instance.profile.GameLevel++;
                        if (LevelComics.Instance)
                        {
                            LevelComics.Instance.ShowComics();
                        }
                    }
                    else
                    {
                         MApplication.instance.profile.GameLevel = 1;
                        if (LevelComics.Instance)
                        {
                            LevelComics.Instance.FinalComics();
                        }
                    }
                }
            }
        }

        if (_currentEnergyCount > 0)
        {
            // The drain is scaled by frame time, so the cost is per second whatever the frame
            // rate.
            _currentEnergyCount -= _totalEnergyCost * Time.deltaTime;
            Progress.SetProgress(_currentEnergyCount / MaxEnergyCount);
        }
        else if (_currentEnergyCount <= 0 && _currentEnergyCount > -500)
        {
            // Runs only once, because setting the count to -1000 puts it below the -500 bound, so
            // this branch does not fire again.
            NoEnergyLeft();
            _currentEnergyCount = -1000;
        }
    }

    /// <summary>
    /// Turns the door colliders on or off so that door clicks are ignored; the door sprites are
    /// left as they are.
    /// </summary>
    private void EnableDoors(bool value)
    {
        for (int i = 0; i < Doors.Length; i++)
        {
            Doors[i].GetComponent<Collider2D>().enabled = value;
        }
    }

    /// <summary>
    /// Every 30th camera click resets the count and shows an interstitial ad if an AdsManager
    /// exists. Without one, the count still resets.
    /// </summary>
    private void CheckCamClicksCount()
    {
        _currentCamClicksCount++;
        if (_currentCamClicksCount >= 30)
        {
            _currentCamClicksCount = 0;
            if (AdsManager.Instance)
                AdsManager.Instance.ShowInterstitial();
        }
    }

    /// <summary>
    /// Death path. In the three FirstRoomB scenes a screamer prefab is spawned at room 0's scale
    /// and its first child's Animator is started; in other scenes the prepared Screamer object is
    /// shown and the camera button is hidden. Both branches set the door flags to closed, block
    /// door input, set _isFinished to freeze Update, and call InvokeFinish after 3 seconds.
    /// </summary>
    public void ShowScreamer()
    {
        if (Application.loadedLevelName == "GameBuddy" || Application.loadedLevelName == "GameHell" || Application.loadedLevelName == "GameHorror")
        {
            GameObject scream_inst = Instantiate(ScreamerPrefab) as GameObject;
            scream_inst.transform.localScale = Rooms[0].transform.localScale;
            scream_inst.transform.position = new Vector3(0,-3.5f,0);
            scream_inst.transform.GetChild(0).GetComponent<Animator>().enabled = true;
            ScreamerSnd.play();
            Scheme.SetActive(false);
            CamBtn.GetComponent<SpriteRenderer>().sprite = CamBtnSprites[0];
            _game.transform.position = Vector2.zero;
            CamIndicator.SetActive(false);
            EnableDoors(false);
            (Rooms[0] as FirstRoomB).IsRightClosed = true;
            (Rooms[0] as FirstRoomB).IsLeftClosed = true;
            _isFinished = true;
            // Invoke finds the method by its name, so renaming InvokeFinish breaks this call.
            Invoke("InvokeFinish",3.0f);

        }
        else
        {
            Screamer.SetActive(true);
            ScreamerSnd.play();
            Scheme.SetActive(false);
            CamBtn.gameObject.SetActive(false);
            _game.transform.position = Vector2.zero;
            CamIndicator.SetActive(false);
            EnableDoors(false);
            (Rooms[0] as FirstRoom).IsRightClosed = true;
            (Rooms[0] as FirstRoom).IsLeftClosed = true;
            _isFinished = true;
            Invoke("InvokeFinish",3.0f);
        }
    }

    private void InvokeFinish()
    {
        _game.ShowFinish("You're dead.");
    }

    /// <summary>
    /// Power-out: both doors are forced open, and the camera view is shut and panned back to room
    /// 0. The door handlers already return once energy is at or below zero.
    /// </summary>
    private void NoEnergyLeft()
    {
		DoorSnd.play();
        if (Application.loadedLevelName == "GameBuddy" || Application.loadedLevelName == "GameHell" || Application.loadedLevelName == "GameHorror")
        {
            (Rooms[0] as FirstRoomB).IsLeftClosed = false;
        }
        else
        {
            (Rooms[0] as FirstRoom).IsLeftClosed = false;
        }
        Doors[0].GetComponent<SpriteRenderer>().sprite = LeftDoorSprites[0];
        if (Application.loadedLevelName == "GameBuddy" || Application.loadedLevelName == "GameHell" || Application.loadedLevelName == "GameHorror")
        {
            (Rooms[0] as FirstRoomB).IsRightClosed = false;
        }
        else
        {
            (Rooms[0] as FirstRoom).IsRightClosed = false;
        }
        Doors[1].GetComponent<SpriteRenderer>().sprite = RightDoorSprites[0];
        NoiseSnd.stop();
        IsCamOn = false;
        Scheme.SetActive(false);
        CamBtn.GetComponent<SpriteRenderer>().sprite = CamBtnSprites[0];
        _game.transform.position = Vector2.zero;
        CamIndicator.SetActive(false);
    }

    private void SetClock()
    {
        // Example: night 2 at hour 3 shows Night 2 3:00, and hour 0 shows 0:00.
        ClockLbl.text = "Night " + _game.NumberOfNight + " " + _currentHour+":00";
    }
}
