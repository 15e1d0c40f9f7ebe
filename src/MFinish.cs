/*
 * An end-of-level popup. It wires the menu, resume and replay buttons with press and release
 * sounds and moves them to the popup sorting layer. It also centers itself, dims its backdrop,
 * requests an interstitial ad when AdsManager exists and reveals filled stars one per second.
 */
using UnityEngine;

public class MFinish : MPopup {
	public MLabel label;
	public MButton menuBtn;
	public MButton resumeBtn;
	public MButton replayBtn;
	public GameObject[] fillStars;
	public MyCfxScrip[] flashs;
	private int indexStar = 0;

	// Use this for initialization
	protected override void InitGui() {
		base.InitGui ();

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
			// Resume clears the pause flag and then reloads the current scene.
			MApplication.instance.pause = false;
			Application.LoadLevel(Application.loadedLevelName);
		};

		replayBtn.onDown = delegate(MButton a){
			getSound("DownSnd").play();
		};

		replayBtn.onClick = delegate(MButton a){
			getSound("UpSnd").play();
			Application.LoadLevel(Application.loadedLevelName);
		};

		back.GetComponent<Renderer> ().sortingLayerName = "popup";
		menuBtn.GetComponent<Renderer> ().sortingLayerName = "popup";
		resumeBtn.GetComponent<Renderer> ().sortingLayerName = "popup";
		replayBtn.GetComponent<Renderer> ().sortingLayerName = "popup";

		MSprite backSprite = back.GetComponent (typeof(MSprite)) as MSprite;
		backSprite.scaleX = backSprite.scaleY = 1f;
		Vector3 start = transform.position;
		start.x = 0;
		start.y = 0;
		transform.position = start;
		backSprite.alpha = 0.5f;

		if (AdsManager.Instance) {
			AdsManager.Instance.ShowInterstitial();
		}
	}

	public void showStar(int count){
		// Schedules count calls of the parameterless showStar at 1, 2 and onward up to count
		// seconds, so 3 stars fire at 1s, 2s and 3s.
		for (int i = 0; i < count; i++)
			this.Invoke ("showStar", i + 1);
	}

	void showStar(){
		// indexStar grows with each call, so the stars fill in array order.
		fillStars [indexStar].SetActive (true);
		flashs [indexStar].play ();
		indexStar++;
	}

	void OnDestroy(){
		// Clears the global pause flag when the popup is destroyed, for example on a scene load.
		MApplication.instance.pause = false;
	}
}
