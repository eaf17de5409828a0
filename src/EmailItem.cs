/*
 * Plain data record for one email, holding its text, reward string, read and claim flags, and
 * timestamps.
 */
using UnityEngine;

public class EmailItem {

	public int id; 
	public string title; 
	public string content; 
	public string reward;
	public bool hasReward; 
	public bool hasReceive;
	public bool hasRead;
	public long receiveTime;
	public long destroyTime;
	public string lastGetRewardVersion;
	public int language;
	public string supportLanguae;

}
