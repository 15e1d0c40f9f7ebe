using UnityEngine;

/// <summary>
/// A particle flash, such as a star's on the finish popup.
/// </summary>
public class MyCfxScrip : MonoBehaviour {
	public void play() {
		GetComponent<ParticleSystem>().Play();
	}
}
