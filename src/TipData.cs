/*
 * Plain data for one tip: its TipType, a skill id, two names and a GameObject.
 */
using UnityEngine;


public class TipData {
	public TipType type;
	public int skillId;
	public string name1;
	public string name2;
	public GameObject obj;
}
