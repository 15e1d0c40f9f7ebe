/*
 * A row of five UI star buttons. Each star click stores its rating in the profile and redraws the
 * row, and the fifth star also opens the URL read from the AppURL text resource.
 */
using UnityEngine;
using UnityEngine.Events;

public class RateButton : MonoBehaviour
{
    public GameObject[] stars;
    public Sprite fill;
    public Sprite empty;


    void Start()
    {
        // Refresh runs before the listeners are added, so a saved rating shows at once.
        Refresh();

        Init();
    }

    void Init()
    {
        stars[0].GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            MApplication.instance.profile.rating = 1;

            Refresh();
        });

        stars[1].GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            MApplication.instance.profile.rating = 2;

            Refresh();
        });

        stars[2].GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            MApplication.instance.profile.rating = 3;

            Refresh();
        });

        stars[3].GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            MApplication.instance.profile.rating = 4;

            Refresh();
        });

        stars[4].GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            MApplication.instance.profile.rating = 5;

            Refresh();

            TextAsset url = Resources.Load("AppURL") as TextAsset;
            Application.OpenURL(url.text);
        });
    }

    void Refresh()
    {
        // With a rating of 0 nothing is redrawn, and the sprites stay as the scene set them.
        if (MApplication.instance.profile.rating > 0)
        {
            for (int i = 0; i < stars.Length; i++)
            {
                // Stars below the rating get the fill sprite, so a rating of 3 fills indices 0–2
                // and empties 3–4.
                stars[i].GetComponent<UnityEngine.UI.Image>().sprite = i < MApplication.instance.profile.rating ? fill : empty;
            }
        }
    }
}
