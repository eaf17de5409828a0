/*
 * Mirrors a GameObject's child hierarchy as a tree of items. checkLogic wraps each direct child,
 * and any child that has children of its own becomes a nested group that is scanned at once.
 * Position setup and position checks run on the group first, then on each child. Over triggers
 * runEffect on direct children only, while hideAllLogic deactivates the whole subtree.
 */
using UnityEngine;
using System.Collections.Generic;
public class ExplodedGroup : ExplodedItem
{
	/// <summary>
	/// Direct children only; empty until checkLogic runs.
	/// </summary>
	public  List<ExplodedItem> all = new List<ExplodedItem>();
	public  ExplodedGroup(GameObject go,  int layer_index):base(go,layer_index)
	{
	}
	/// <summary>
	/// Root form at layer 0: children get 1, grandchildren 2.
	/// </summary>
	public  ExplodedGroup(GameObject go):base(go,0)
	{
	}
	public  void clear()
	{
		this.all.Clear();
	}
	public  string getGroupMessage()
	{
		string ret = this.getItemMessage() + "\r\n";
		ret += this.getSpead() + "共有子节点" + this.all.Count + "\r\n";
		int i;
		for (i = 0; i < this.all.Count; i++) {
			// Nested groups expand recursively through getMessage.
			ret += this.getSpead() + "第" + i + "个子节点信息是" + this.all[i].getMessage() + "\r\n";
		}
		return ret;
	}
	public override  string getMessage()
	{
		return this.getGroupMessage();
	}
	public  void AddSubObject (GameObject go) {
		if (go.transform.childCount > 0) {
			ExplodedGroup eg = new ExplodedGroup (go,this.getNextLayerIndex ());
			this.all.Add (eg);
			eg.checkLogic ();
		} else {
			ExplodedItem ei = new ExplodedItem (go,this.getNextLayerIndex());
			this.all.Add (ei);
		}
	}
	public  int getNextLayerIndex()
	{
		return this.layerIndex + 1;
	}
	public  void checkLogic ()
	{
		int i;
		// Appends without clearing, so a repeat call adds the children again unless clear runs
		// first.
		for (i = 0; i < this.go.transform.childCount; i++) {
			GameObject p = this.go.transform.GetChild(i).gameObject;
			this.AddSubObject (p);
		}
	}
	public override  void checkPosition()
	{
		this.checkEffectPosition();
	}
	public  void checkEffectPosition()
	{
		this.checkPostionOfItem ();
		int i;
		for (i = 0; i < this.all.Count; ++i) {
			this.all[i].checkPosition();
		}
	}
	public  void SetEffectPositionGroup()
	{
		this.SetEffectPositionItem ();
		int i;
		for (i = 0; i < this.all.Count; ++i) {
			this.all[i].SetEffectPosition();
		}
	}
	public override  void SetEffectPosition()
	{
		this.SetEffectPositionGroup();
	}
	public override  void Over()
	{
		int i;
		for (i = 0; i < this.all.Count; ++i) {
			this.all [i].runEffect();
		}
	}
	public  void hideAllLogic()
	{
		this.go.SetActive (false);
		int i;
		for (i = 0; i < this.all.Count; ++i) {
			this.all [i].go.SetActive (false);
			// Nested groups also hide their own descendants.
			if (this.all[i] is ExplodedGroup) {
				((ExplodedGroup)this.all[i]).hideAllLogic ();
			}
		}
	}
}
