/*
 * A pause popup that sets a static shown flag and wires the menu, resume and replay buttons with
 * sounds. It also localizes its label, draws on the popup sorting layer and centers itself over a
 * dimmed backdrop.
 */
using UnityEngine;

public class MPause : MScene {
	public MLabel label;
	public MButton menuBtn;
	public MButton resumeBtn;
	public MButton replayBtn;

	public static bool shown = false;

	/// <summary>
	/// A public entry point that runs InitGui directly.
	/// </summary>
	public void init(){
		InitGui ();
	}

	// Use this for initialization
	protected override void InitGui() {
		base.InitGui ();

		shown = true;

		menuBtn.onDown = delegate(MButton a){
			getSound("DownSnd").play();
		};

		menuBtn.onClick = delegate(MButton a){
			getSound("UpSnd").play();
			Application.LoadLevel("Menu");
		};

		resumeBtn.onDown = delegate(MButton a){
			getSound("DownSnd").play();
		};

		resumeBtn.onClick = delegate(MButton a){
			getSound("UpSnd").play();
			// Resume hides this popup, re-enables the pause button's collider and clears the pause
			// flag.
			gameObject.SetActive(false);
			getButton("PauseBtn").GetComponent<Collider2D>().enabled = true;
			MApplication.instance.pause = false;
		};

		replayBtn.onDown = delegate(MButton a){
			getSound("DownSnd").play();
		};

		replayBtn.onClick = delegate(MButton a){
			getSound("UpSnd").play();
			Application.LoadLevel(Application.loadedLevelName);
		};

		label.text = Localization.getText ("pause");

		back.GetComponent<Renderer> ().sortingLayerName = "popup";
		menuBtn.GetComponent<Renderer> ().sortingLayerName = "popup";
		resumeBtn.GetComponent<Renderer> ().sortingLayerName = "popup";
		replayBtn.GetComponent<Renderer> ().sortingLayerName = "popup";

		label.GetComponent<Renderer> ().sortingLayerName = "popup";
		// A sorting order of 10 draws the label above popup-layer renderers with a lower order.
		label.GetComponent<Renderer> ().sortingOrder = 10;

		MSprite backSprite = back.GetComponent (typeof(MSprite)) as MSprite;
		backSprite.scaleX = backSprite.scaleY = 1f;
		Vector3 start = transform.position;
		start.x = 0;
		start.y = 0;
		transform.position = start;

		backSprite.alpha = 0.5f;
	}

	void OnDestroy(){
		// Destroying the popup resets both shown and the global pause flag.
		shown = false;
		MApplication.instance.pause = false;
	}
}
