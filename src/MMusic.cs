/*
 * Keeps one music object per name in a static registry and applies a shared volume to all of them.
 * Awake registers the first object with a given name and keeps it across scene loads; later ones
 * with that name stay out of the registry.
 */
using UnityEngine;
using System.Collections;

public class MMusic : MonoBehaviour {

    public static Hashtable musics;
    /// <summary>
    /// Starts at 0, so music that wakes before the volume is set plays silent.
    /// </summary>
    private static float _volume;
    
    //-------------------------------------------------------------------------------------
    void Awake () {
        if (musics == null)
            musics = new Hashtable();

        GetComponent<AudioSource>().volume = _volume;
        if (!musics.ContainsKey(this.name)) {
            musics.Add(this.name, this);
            DontDestroyOnLoad(this);
        }
        else {
        }
    }

    //-------------------------------------------------------------------------------------
    // A destroyed music object leaves the registry, if it is the registered one, so the next one
    // takes its place.
    void OnDestroy () {
        if (musics[this.name] == (object)this)
            musics.Remove(this.name);
    }

    //-------------------------------------------------------------------------------------
    public static float volume {
        get {
            return _volume;
        }
        // Setting pushes the value to every registered source.
        set {
            _volume = value;
            if (musics != null)
                foreach (MMusic m in musics.Values) {
                    m.GetComponent<AudioSource>().volume = _volume;
                }
        }
    }

    //-------------------------------------------------------------------------------------
    public void play() {
        GetComponent<AudioSource>().Play();
    }

    //-------------------------------------------------------------------------------------
    public static void stop(string name) {
        // Needs at least one Awake to have run, since musics is null before that; stops only the
        // first match.
        foreach (MMusic m in musics.Values) {
            if (m.gameObject.name == name) {
                m.GetComponent<AudioSource>().Stop();
                return;
            }
        }
    }

    //-------------------------------------------------------------------------------------
    public static void stopAll() {
        foreach (MMusic m in musics.Values) 
            m.GetComponent<AudioSource>().Stop();
    }
}
