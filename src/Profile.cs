/*
 * Wraps PlayerPrefs keys as properties. Getters supply defaults: Night and GameLevel 1,
 * IsFirstPlay true, volumes 1, everything else 0. Every setter saves to disk at once, and stars
 * are kept per level under keys such as "stars3".
 */
using UnityEngine;

/// <summary>
/// The player's progress and settings, saved through PlayerPrefs on every change.
/// </summary>
public class Profile {
	public int Night {
		get { return PlayerPrefs.GetInt("Night", 1); }
		set { SetInt("Night", value); }
	}

	public int GameLevel {
		get { return PlayerPrefs.GetInt("GameLevel", 1); }
		set { SetInt("GameLevel", value); }
	}

	/// <summary>
	/// How many levels are won.
	/// </summary>
	public int levels {
		get { return PlayerPrefs.GetInt("levels", 0); }
		set { SetInt("levels", value); }
	}

	public bool IsFirstPlay {
		get { return PlayerPrefs.GetInt("IsFirstPlay", 1) == 1; }
		// The flag is stored as the integer 1 or 0, since PlayerPrefs has no boolean type.
		set { SetInt("IsFirstPlay", value ? 1 : 0); }
	}

	public int rating {
		get { return PlayerPrefs.GetInt("rating", 0); }
		set { SetInt("rating", value); }
	}

	public float musicVolume {
		get { return PlayerPrefs.GetFloat("musicVolume", 1); }
		set { PlayerPrefs.SetFloat("musicVolume", value); PlayerPrefs.Save(); }
	}

	public float soundVolume {
		get { return PlayerPrefs.GetFloat("soundVolume", 1); }
		set { PlayerPrefs.SetFloat("soundVolume", value); PlayerPrefs.Save(); }
	}

	public int getStars(int level) {
		return PlayerPrefs.GetInt("stars" + level, 0);
	}

	public void setStars(int level, int stars) {
		SetInt("stars" + level, stars);
	}

	private void SetInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
}
