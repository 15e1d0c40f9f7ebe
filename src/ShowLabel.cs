/*
 * Shows a text label for a set time. Show sets the text and turns the renderer on, and Update
 * hides the label once the elapsed time passes showTime.
 */
using UnityEngine;

public class ShowLabel : MonoBehaviour {
    bool visible;
    float showTime;
    float elapsed;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (visible)
        {
            elapsed = elapsed + Time.deltaTime;
            if (elapsed > showTime)
            {
                GetComponent<Renderer>().enabled = false;
                elapsed = 0;
                visible = false;
            }
        }
    }

    public void Show(string text, float time)
    {
        visible = true;
        // Calling Show again while the label is visible restarts the timer.
        elapsed = 0;
        showTime = time;
        transform.GetComponent<tk2dTextMesh>().text = text;
        GetComponent<Renderer>().enabled = true;
    }
}
