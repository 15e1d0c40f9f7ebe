using UnityEngine;

/// <summary>
/// Hides its renderer a given number of seconds after Show. Calling Show again restarts the timer.
/// </summary>
public class ShowLabel : MonoBehaviour {
    bool visible;
    float time_vis;
    float t1;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (visible)
        {
            t1 = t1 + Time.deltaTime;
            // Strict comparison, so a time of 0 hides the label on the first frame with a positive
            // deltaTime.
            if (t1 > time_vis)
            {
                GetComponent<Renderer>().enabled = false;
                t1 = 0;
                visible = false;
            }
        }
    }

    public void Show(string text, float time)
    {
        visible = true;
        t1 = 0;
        time_vis = time;
        transform.GetComponent<tk2dTextMesh>().text = text;
        GetComponent<Renderer>().enabled = true;
    }
}
