using UnityEngine;

/// <summary>
/// The game's lasting state: the profile, the pause, the level being played and the world area the
/// main camera shows. Made on first use from whichever scene comes first, and kept across scenes.
/// </summary>
public class MApplication : MonoBehaviour {
	private static MApplication _instance;

	public Profile profile;
	public int currentLevel;

	public static MApplication instance {
		get {
			if (_instance == null) {
				GameObject go = new GameObject("MApplication");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<MApplication>();
				_instance.profile = new Profile();
				MMusic.volume = _instance.profile.musicVolume;
				MSound.volume = _instance.profile.soundVolume;
			}
			return _instance;
		}
	}

	/// <summary>
	/// True stops the game's time.
	/// </summary>
	public bool pause {
		get { return Time.timeScale == 0; }
		set { Time.timeScale = value ? 0 : 1; }
	}

	public Rect worldViewArea {
		get {
			Camera cam = Camera.main;
			float height = cam.orthographicSize * 2;
			float width = height * cam.aspect;
			return new Rect(cam.transform.position.x - width / 2, cam.transform.position.y - height / 2, width, height);
		}
	}
}
