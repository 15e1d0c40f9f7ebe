/*
 * A rating widget that shrinks to fit 70% of the view width. After a 0.1s delay it fills and locks
 * the stars up to the saved rating, then rewires each star to store its rating and redraw.
 */
using UnityEngine;

public class RateScript : MUIComponent {
	public GameObject[] stars;
	public MLabel rateLabel;

	void Start(){
		if (width > MApplication.instance.worldViewArea.width*0.7f) {
			// A width of 10 in a view 10 wide gives a scale of 7/10 = 0.7.
			scaleX = scaleY = MApplication.instance.worldViewArea.width*0.7f / width;
		}
		Invoke("init",0.1f);
	}

	void init(){
		if (MApplication.instance.profile.rating > 0) {
			// Filled stars lose their colliders, so only a higher star can still be clicked.
			for (int i=0; i<MApplication.instance.profile.rating; i++) {
				stars[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				stars[i].GetComponent<MButton>().GetComponent<Collider2D>().enabled = false;
			}
		}
		if (MApplication.instance.profile.rating == 5) {
			rateLabel.text = "Your Rating:";
		}

		stars[0].GetComponent<MButton>().onClick = delegate(MButton a){
			MApplication.instance.profile.rating = 1;
			init();
		};
		
		stars[1].GetComponent<MButton>().onClick = delegate(MButton a){
			MApplication.instance.profile.rating = 2;
			init();
		};
		
		stars[2].GetComponent<MButton>().onClick = delegate(MButton a){
			MApplication.instance.profile.rating = 3;
			init();
		};
		
		stars[3].GetComponent<MButton>().onClick = delegate(MButton a){
			MApplication.instance.profile.rating = 4;
			init();
		};
		
		stars[4].GetComponent<MButton>().onClick = delegate(MButton a){
			MApplication.instance.profile.rating = 5;
			init();
			TextAsset url = Resources.Load("AppURL") as TextAsset;
			Application.OpenURL(url.text);
		};
	}
	
}
