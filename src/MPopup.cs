/*
 * Declares an empty subclass of MScene that adds no members.
 */
using UnityEngine;
using UnityEngine.UI;



public class MPopup : MScene {
}
