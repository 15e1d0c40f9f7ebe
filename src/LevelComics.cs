/*
 * A singleton that survives scene loads and shows a comic or final image. On click it loads Levels
 * and hides both images.
 */
using UnityEngine;

public class LevelComics : MonoBehaviour
{
    public static LevelComics Instance;

    public GameObject ComicsImage;
    public GameObject FinalImage;

    void Awake()
    {
        // A duplicate created by a reloaded scene destroys itself, so the first instance stays.
        if (!Instance)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    void OnMouseDown()
    {
        // The collider stays off until ShowComics or FinalComics turns it back on.
        GetComponent<Collider2D>().enabled = false;
        Application.LoadLevel("Levels");

        FinalImage.SetActive(false);
        ComicsImage.SetActive(false);
    }

    public void FinalComics()
    {
        FinalImage.SetActive(true);
        GetComponent<Collider2D>().enabled = true;
    }

    public void ShowComics()
    {
        ComicsImage.SetActive(true);
        GetComponent<Collider2D>().enabled = true;
    }
}
