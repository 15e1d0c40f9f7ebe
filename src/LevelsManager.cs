/*
 * A level select screen that reads GameLevel from the profile and shows the arrow and enables the
 * button for that level only. Any button click loads the scene mapped to the stored level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LevelsManager : MonoBehaviour
{
    private int _level;

    public GameObject[] Arrows;

    public Button[] LevelButtons;

    void Awake()
    {
        _level = MApplication.instance.profile.GameLevel;

        foreach (var levelButton in LevelButtons)
        {
            // Every button shares one listener, so the scene loaded depends on _level and not on
            // which button was clicked.
            levelButton.onClick.AddListener(OnLevelClick);
        }
    }

    void Start()
    {
        // GameLevel is 1-based, so level 1 uses index 0.
        Arrows[_level-1].SetActive(true);
        LevelButtons[_level-1].interactable = true;
    }

    void OnLevelClick()
    {
        // Values outside 1–5 load nothing.
        switch (_level)
        {
            case 1:
                Application.LoadLevel("GameAsylum");
                break;
            case 2:
                Application.LoadLevel("GameAcademy");
                break;
            case 3:
                Application.LoadLevel("GameHell");
                break;
            case 4:
                Application.LoadLevel("GameHorror");
                break;
            case 5:
                Application.LoadLevel("GameBuddy");
                break;
        }
    }
}
