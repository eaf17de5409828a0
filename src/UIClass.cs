/*
 * Plain pairing of a UIType with the GameObject that shows it.
 */
using UnityEngine;


public class UIClass {
	public UIType type;
	public GameObject obj;
}
