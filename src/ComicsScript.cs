/*
 * Shows a sequence of comic sprites on one SpriteRenderer and advances one frame per click.
 */
using UnityEngine;

public class ComicsScript : MonoBehaviour
{
    public int CurrentIndex;

    private SpriteRenderer _rend;

    public Sprite[] _sprites;

    void Awake()
    {
        _rend = GetComponent<SpriteRenderer>();
    }

	// Use this for initialization
	void Start () {
	    _rend.sprite = _sprites[CurrentIndex];
	}

    void OnMouseDown()
    {
        CurrentIndex++;

        // Clicking past the final sprite loads the Levels scene instead of indexing beyond the
        // array.
        if (CurrentIndex >= _sprites.Length)
        {
            Application.LoadLevel("Levels");
        }
        else
        {
            _rend.sprite = _sprites[CurrentIndex];
        }
    }
}
