using UnityEngine;

/// <summary>
/// A horizontal slider from 0 to 1 across its width. Its first child is the thumb.
/// </summary>
public class MSlider : MUIComponent {
	public delegate void Func(MSlider target);

	public Func onUpdate;
	private float _value;

	public float value {
		get { return _value; }
		set {
			_value = Mathf.Clamp01(value);
			Transform thumb = transform.GetChild(0);
			thumb.position = new Vector3(x - width / 2 + width * _value, thumb.position.y, thumb.position.z);
		}
	}

	void OnMouseDown() {
		OnMouseDrag();
	}

	// The pointer's place across the width sets the value.
	void OnMouseDrag() {
		float pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
		value = (pointer - x + width / 2) / width;
		if (onUpdate != null)
			onUpdate(this);
	}
}
