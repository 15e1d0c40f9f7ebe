/*
 * Base room whose creep hooks do nothing until a subclass overrides them.
 */
using UnityEngine;

public class Room : MonoBehaviour {

    protected virtual void CreepExit() {

    }

    public virtual void CreepEnter(int index) {

    }
}
