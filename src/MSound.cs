using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A sound effect, as MMusic is for music. The volume is shared by every live sound.
/// </summary>
public class MSound : MonoBehaviour {
	private static List<MSound> sounds = new List<MSound>();
	private static float _volume = 1;

	void Awake() {
		sounds.Add(this);
		GetComponent<AudioSource>().volume = _volume;
	}

	void OnDestroy() {
		sounds.Remove(this);
	}

	public static float volume {
		get { return _volume; }
		set {
			_volume = value;
			foreach (MSound s in sounds)
				s.GetComponent<AudioSource>().volume = _volume;
		}
	}

	public void play() {
		GetComponent<AudioSource>().Play();
	}

	public void stop() {
		GetComponent<AudioSource>().Stop();
	}
}
