/*
 * Builds the level select scene. It lays out a cols by raws grid of copies of the tile template
 * below the back button, numbers the tiles from 1 and locks or unlocks each one from the profile.
 * On resize it repositions them. Clicking an unlocked tile stores its index as the current level
 * and loads the Game scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class Levels : MScene {
	public GameObject tile;
	public int cols = 4;
	public int raws = 4;
	private List<GameObject> btns;

	// Use this for initialization
	protected override void InitGui() {
		base.InitGui ();

		getButton ("BackBtn").onClick = delegate(MButton a){
			getSound("UpSnd").play();
			Application.LoadLevel("Menu");
		};

		getButton ("BackBtn").onDown = delegate(MButton a){
			getSound("DownSnd").play();
		};

		showBtns ();
	}

	void showBtns(){
		btns = new List<GameObject> ();

		// The grid area leaves out the back button's height plus 10%. With a width of 8 and 4
		// cols, w is 2 and the tile centers sit at x+1, x+3, x+5 and x+7.
		float top = getButton ("BackBtn").height*1.1f;
		float w = MApplication.instance.worldViewArea.width / cols;
		float h = (MApplication.instance.worldViewArea.height - top) / raws;
		
		for (int i=0; i<raws; i++) {
			for (int j=0; j<cols; j++) {
				float x = MApplication.instance.worldViewArea.x + w * (j + 0.5f);
				float y = MApplication.instance.worldViewArea.yMax - top - h * (i + 0.5f) + 0.1f;

				GameObject tileInst = Instantiate(tile,new Vector3(x,y,0),Quaternion.identity) as GameObject;
				MLevelButton btn = tileInst.GetComponent(typeof(MLevelButton)) as MLevelButton;
				btn.scaleX *= GameObject.Find("Back").GetComponent<MSprite>().scaleX*0.8f;
				btn.scaleY=btn.scaleX;
				// The level index is row-major, so row 1, column 2 with 4 cols is level 6,
				// labelled 7.
				int stars = MApplication.instance.profile.getStars(i*cols+j);
				int unblockLevel = MApplication.instance.profile.levels;

				// A level is unlocked while its index is at most profile.levels, the count of levels won.
				if(i*cols+j <= unblockLevel){
					btn.SetStars(stars);
					btn.onClick = delegate(MButton target) {
						getSound("UpSnd").play();
						// The index comes from btns at click time, and the row-major order of
						// adding makes it equal i*cols+j.
						MApplication.instance.currentLevel = btns.IndexOf (target.gameObject);
						Application.LoadLevel ("Game");
					};
					btn.onDown = delegate(MButton a){
						getSound("DownSnd").play();
					};
				}
				else{
					btn.enable = false;
				}

				tk2dTextMesh textMesh = tileInst.GetComponentInChildren(typeof(tk2dTextMesh)) as tk2dTextMesh;
				textMesh.text = (i*cols+j+1).ToString();

				btns.Add(tileInst);
			}
		}

		// The template tile is destroyed once all of its copies exist.
		Destroy (tile);
	}

	protected override void OnResize(){
		base.OnResize ();

		float top = getButton ("BackBtn").height * 1.1f;
		float w = MApplication.instance.worldViewArea.width / cols;
		float h = (MApplication.instance.worldViewArea.height - top) / raws;

		for (int i=0; i<raws;i++) {
						for (int j=0; j<cols; j++) {
							// This relies on btns holding raws*cols tiles in the same row-major
							// order that showBtns created.
							GameObject child = btns[i*cols+j];
							MButton btn = child.GetComponent(typeof(MButton)) as MButton;
							btn.x = MApplication.instance.worldViewArea.x + w * (j+0.5f);
							btn.y = MApplication.instance.worldViewArea.yMax - top - h * (i+0.5f);
						}
				}
	}

	protected override void  OnBackClick()
	{
		base.OnBackClick();
		Application.LoadLevel("Menu");
	}
}
