/*
 * Turns taps or clicks on a 2D collider into press, release and cancel events with a
 * shrink-and-restore scale effect. Each button polls input in its own Update and raycasts from the
 * camera named UICamera. Touches are tracked per finger in a shared static map, and the mouse
 * through one shared pressed object, so whichever instance sees a release or cancel delivers it to
 * the pressed button.
 */
using UnityEngine;
using System.Collections.Generic;

public class MButton : MUIComponent {

	/// <summary>
	/// Every callback receives the button that fired it, so one handler can serve several buttons.
	/// </summary>
	public delegate void Func(MButton target);
	
	public Func onClick;  //func(this) протокол за ф-ции с 1 аргумент който е буттона
	public Func onDown;
	public Func onHold;
	
	private bool flagCancel = false;
    /// <summary>
    /// Recorded in Start; only its x is used, for both axes, when shrinking and restoring.
    /// </summary>
    public Vector2 baseScale;
    /// <summary>
    /// The object pressed with the mouse, shared by all instances so the one that sees the release
    /// can end it.
    /// </summary>
    public static GameObject button;
    private bool _enable = true;

    public bool flagNoResizeCollider = false;
    public bool NoScalingOnClick = false;
    public int indexBtn;

    /// <summary>
    /// Maps a finger id to the pressed button's object; an entry lives from the began phase until
    /// ended, cancelled or the finger slides off.
    /// </summary>
    public static Dictionary<int, GameObject> mapForTouch = new Dictionary<int, GameObject>();

    public virtual void Start() {
		baseScale = transform.localScale;

        // Unless opted out, a box collider is sized to the component's width and height, or a
        // circle collider gets half the width as radius.
        if (!flagNoResizeCollider) {
            BoxCollider2D c = GetComponent<BoxCollider2D>();
            if (c != null)
                c.size = new Vector2(width, height);

            else {
                CircleCollider2D c2 = GetComponent<CircleCollider2D>();
                if (c2 != null)
                    c2.radius = width * 0.5f;
            }
        }
    }
	
	public virtual void Update () {
		if(Input.touchCount != 0)
        {
            foreach (var touch in Input.touches)
            {
                Ray ray = GameObject.Find("UICamera").GetComponent<Camera>().ScreenPointToRay(touch.position);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);

                if (touch.phase == TouchPhase.Began && hit.collider != null && hit.collider.gameObject == gameObject)
                {
                    mapForTouch.Add(touch.fingerId, gameObject);
                    OnTouchBegan();
                }

                if (touch.phase == TouchPhase.Canceled)
                {
                    GameObject temp;
                    mapForTouch.TryGetValue(touch.fingerId, out temp);
                    mapForTouch.Remove(touch.fingerId);
                    if (temp != null)
                        temp.GetComponent<MButton>().OnTouchCanceled();
                }

                if (touch.phase == TouchPhase.Ended)
                {
                    GameObject temp;
                    mapForTouch.TryGetValue(touch.fingerId, out temp);
                    mapForTouch.Remove(touch.fingerId);
                    if (temp != null)
                        temp.GetComponent<MButton>().OnTouchEnded();
                }

                if (touch.phase == TouchPhase.Moved && hit.collider != null)
                {
                    GameObject temp;
                    mapForTouch.TryGetValue(touch.fingerId, out temp);
                    // While the finger stays over its pressed button the press continues; sliding
                    // off drops the entry and cancels that button, so a later release gives no
                    // click.
                    if (hit.collider.gameObject == temp)
                    {
                        OnTouchMoved();
                    }
                    else
                    {
                        mapForTouch.Remove(touch.fingerId);
                        if (temp != null)
                            temp.GetComponent<MButton>().OnTouchCanceled();
                    }
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = GameObject.Find("UICamera").GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
                if (hit.collider != null && hit.collider.gameObject == gameObject)
                {
                    OnTouchBegan();
                    button = gameObject;
                }
            }

            // GetMouseButton is also true on the press frame; once the pointer is off the pressed
            // object, button is cleared and every instance then cancels itself.
            if (Input.GetMouseButton(0))
            {
                Ray ray = GameObject.Find("UICamera").GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
                if (hit.collider != null && hit.collider.gameObject == button)
                {
                    OnTouchMoved();
                }
                else
                {
                    button = null;
                    OnTouchCanceled();
                }
            }

            // Reached only while button is still set, so a press dragged off before release gives
            // no click.
            if (Input.GetMouseButtonUp(0) && button != null)
            {
                button.GetComponent<MButton>().OnTouchEnded();
                button = null;
            }
        }

		// Cancel regrows the scale 3% per frame: from 0.8 of a base of 1 it reaches about 1.013
		// after 8 frames, then snaps to 1.
		if(flagCancel)
		{
			if(scaleX < baseScale.x)
				scaleX = scaleY = scaleY * 1.03f;
			else
			{
				scaleX = scaleY = baseScale.x;
				flagCancel = false;
			}
		}
	}
	
	
	/// <summary>
	/// Unity calls this every frame the mouse stays held after pressing this object's collider.
	/// </summary>
	void OnMouseDrag () {
		if (onHold != null)
			onHold( this );
	}
    
    public void OnTouchMoved() {

    }

	/// <summary>
	/// Release restores the scale at once and invokes onClick.
	/// </summary>
	public void OnTouchEnded()
	{
		scaleX = scaleY = baseScale.x;
        if (onClick != null)
            onClick(this);
    }

	public void OnTouchCanceled ()
	{
		flagCancel = true;
	}
	
	/// <summary>
	/// Press shrinks the button to 80% of base and invokes onDown.
	/// </summary>
	public void OnTouchBegan ()
	{
        // NoScalingOnClick keeps the size unchanged; onDown still fires.
        if (!NoScalingOnClick)
            scaleX = scaleY = baseScale.x * 0.8f;
        if (onDown != null)
            onDown( this );
	}
	
	/// <summary>
	/// Disabling fades to half alpha and turns off the Collider2D so raycasts no longer hit it; the
	/// object needs a Collider2D.
	/// </summary>
	public bool enable {
		get {
			return _enable;
		}
		set {
			_enable = value;
            
            Collider2D collider = GetComponent(typeof(Collider2D)) as Collider2D;
			if(enable)
			{
				alpha = 1.0f;
				collider.enabled = true;
			}
			else 
			{
				alpha = 0.5f;
				collider.enabled = false;
			}
		}
	}
}
