/*
 * Stretches the attached sprite at startup to fill the main orthographic camera's view, then
 * centers it at the world origin.
 */
using UnityEngine;

public class BackScript : MonoBehaviour
{
    private Camera _cam;
    private SpriteRenderer _rend;
    
    private void Awake()
    {
        _cam = Camera.main;
        _rend = GetComponent<SpriteRenderer>();

        // orthographicSize is half the view height; e.g. size 5 at aspect 1.6 gives a 10 by 16
        // unit view.
        float camH = _cam.orthographicSize * 2f;
        float camW = _cam.aspect * camH;

        var s = transform.localScale;
        s.x = camW / _rend.bounds.size.x;
        s.y = camH / _rend.bounds.size.y;
        transform.localScale = s;

        transform.position = Vector3.zero;
    }
}
