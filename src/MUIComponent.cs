/*
 * Gives sprite-based GUI pieces world-space shortcuts. Width and height come from the renderer's
 * bounds and include scale; x and y edit world position; scale and alpha each change one component
 * of a struct.
 */
using UnityEngine;

/// <summary>
/// Size, scale, alpha and place of a sprite-based piece of the GUI, in world units.
/// </summary>
public class MUIComponent : MonoBehaviour {
	public float width {
		get { return GetComponent<Renderer>().bounds.size.x; }
	}

	public float height {
		get { return GetComponent<Renderer>().bounds.size.y; }
	}

	public float scaleX {
		get { return transform.localScale.x; }
		// Transform.localScale is a struct, so it is copied, changed in one axis and assigned
		// back; the position and colour setters work the same way.
		set { Vector3 s = transform.localScale; s.x = value; transform.localScale = s; }
	}

	public float scaleY {
		get { return transform.localScale.y; }
		set { Vector3 s = transform.localScale; s.y = value; transform.localScale = s; }
	}

	public float alpha {
		get { return GetComponent<SpriteRenderer>().color.a; }
		set { Color c = GetComponent<SpriteRenderer>().color; c.a = value; GetComponent<SpriteRenderer>().color = c; }
	}

	public float x {
		get { return transform.position.x; }
		set { Vector3 p = transform.position; p.x = value; transform.position = p; }
	}

	public float y {
		get { return transform.position.y; }
		set { Vector3 p = transform.position; p.y = value; transform.position = p; }
	}
}
