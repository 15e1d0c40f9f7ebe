/*
 * Drives the settings scene. Each slider or toggle button writes the new volume both to the saved
 * profile and to the live MMusic or MSound volume, and both back paths load the Menu scene.
 */
using UnityEngine;

public class Settings : MScene {

	public GameObject SoundPanel;
	public MSlider mslider;
	public MSlider sslider;
	
	protected override void Start () 
	{
		// Shrinks the sound panel uniformly when it is wider than 70% of the world view. Example:
		// a panel 20 wide in a view 20 wide gets scale 14 / 20 = 0.7.
		if (SoundPanel.GetComponent<MUIComponent>().width > MApplication.instance.worldViewArea.width * 0.7f)
		{
			float scale = MApplication.instance.worldViewArea.width * 0.7f / SoundPanel.GetComponent<MUIComponent>().width;
			SoundPanel.GetComponent<MUIComponent>().scaleY = scale;
			SoundPanel.GetComponent<MUIComponent>().scaleX = scale;
		}
		base.Start();
	}
	
	protected override void InitGui()
	{
		base.InitGui();
		getButton("BackBtn").onClick = a => { BackClick(); };
		getButton("MusicBtn").onClick = a => { MusicClick(); };
		getButton("SoundBtn").onClick = a => { SoundClick(); };
		mslider.onUpdate = a => {
			float musicVolume = mslider.value;
			MApplication.instance.profile.musicVolume = musicVolume;
			MMusic.volume = musicVolume;
		};
		
		sslider.onUpdate = a => {
			float soundVolume = sslider.value;
			MApplication.instance.profile.soundVolume = soundVolume;
			MSound.volume = soundVolume;
		};
	}
	
	public void MusicClick()
	{
		// Any nonzero volume mutes to 0, and only an exact 0 restores full volume 1. The slider,
		// found by its object name, is then moved to match.
		float musicVolume = (MMusic.volume == 0) ? 1 : 0;
		MApplication.instance.profile.musicVolume = musicVolume;
		MMusic.volume = musicVolume;
		GameObject.Find("MusicSlider").GetComponent<MSlider>().value = MMusic.volume; 
	}
	
	public void SoundClick()
	{
		float soundVolume = (MSound.volume == 0) ? 1 : 0;
		MApplication.instance.profile.soundVolume = soundVolume;
		MSound.volume = soundVolume;
		GameObject.Find("SoundSlider").GetComponent<MSlider>().value = MSound.volume; 
	}
	
	public void BackClick()
	{
		Application.LoadLevel("Menu");
	}

	protected override void OnBackClick()
	{
		base.OnBackClick ();
		Application.LoadLevel("Menu");
	}
}
