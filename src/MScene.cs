using UnityEngine;

/// <summary>
/// A screen or popup: builds its GUI in Start and hears the back key and screen resizes. The checks
/// run in LateUpdate, so a scene that declares its own Awake, Start or Update still gets them.
/// </summary>
public class MScene : MonoBehaviour {
	/// <summary>
	/// A popup's backing sprite.
	/// </summary>
	public GameObject back;

	private int _width;
	private int _height;

	void Awake() {
		// The application loads the profile and its volumes before the scene starts its music.
		_ = MApplication.instance;
		_width = Screen.width;
		_height = Screen.height;
	}

	protected virtual void Start() {
		InitGui();
	}

	void LateUpdate() {
		if (Input.GetKeyDown(KeyCode.Escape))
			OnBackClick();

		if (Screen.width != _width || Screen.height != _height) {
			_width = Screen.width;
			_height = Screen.height;
			OnResize();
		}
	}

	protected virtual void InitGui() {
	}

	protected virtual void OnBackClick() {
	}

	protected virtual void OnResize() {
	}

	public MButton getButton(string name) {
		return GameObject.Find(name).GetComponent<MButton>();
	}

	public MSound getSound(string name) {
		return GameObject.Find(name).GetComponent<MSound>();
	}
}
