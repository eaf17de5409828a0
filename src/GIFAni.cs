/*
 * Cycles a UISprite through numbered frames named spriteName plus an index, advancing one frame in
 * Update each time more than frameTime seconds have built up. Start or init build the frame-name
 * table from startIndex and maxIndex. runAni restarts the counter over a new frame count, and with
 * playOnce the object deactivates after one pass.
 */
using UnityEngine;
using System.Collections.Generic;

public class GIFAni : MonoBehaviour
{

	public UISprite sprite;
	public string spriteName = string.Empty;
	public int startIndex = 1;
	public int maxIndex = 9;
	public int spriteIndex = 0;
	public float frameTime = 0.1f;
    public int defaultFrame=10;
	public bool m_bRunning = true;
	private bool firstBlood = true;
	public bool runOverDestroy = false;
	public float curTime = 0;
	private int subValue;
	public int oldStartIndex;
	public int oldMaxIndex;
	public bool onlyPlayOnce;
	
	/// <summary>
	/// Shared by all instances; init loads the "skill" atlas into it at most once.
	/// </summary>
	private static Dictionary<string, UIAtlas> str_atlas = new Dictionary<string, UIAtlas> ();
	public string[] names;
	public void Start()
	{
		
        names = new string[maxIndex];
        for (int i = 0; i < names.Length; i++)
        {
            // For example spriteName "fx_", startIndex 1 and maxIndex 3 give fx_1, fx_2 and fx_3.
            names[i] = spriteName + (startIndex + i);
        }
	}

	public void init()
	{
		if( !str_atlas.ContainsKey("skill"))
		{
			str_atlas.Add("skill", (Resources.Load("skill/skill", typeof(UIAtlas))	as UIAtlas));
		}
		names = new string[maxIndex];
		for (int i = 0; i < names.Length; i++)
		{
			names[i] = spriteName + (startIndex + i);
		}

	}
	
	public void runAni(int _startIndex, int _step, bool playOnce)
	{
		// Saves the previous range, then counts from _startIndex over _step frames; the names
		// table is not rebuilt here.
		oldStartIndex = startIndex;
		oldMaxIndex = maxIndex;
		startIndex = 1;
		maxIndex = _step;
		runOverDestroy = playOnce;
		spriteIndex = _startIndex;
		sprite.MakePixelPerfect();
	}
	
	public void setSpriteNull()
	{
		gameObject.SetActive (false);
		spriteName = "null_";
		
		sprite.spriteName = spriteName + subValue;
	}
	// Update is called once per frame

	void Update()
	{
		if(!m_bRunning)
		{
			return;
		}

		if(firstBlood)
		{
			firstBlood = false;
		}
		
		curTime += Time.deltaTime;
		
		if(curTime > frameTime)
		{
			curTime = 0;
			spriteIndex++;
			// While the counter is still negative after the step, the sprite is set to spriteName
			// followed by -1.
			if(spriteIndex < 0)
			{
				sprite.spriteName =spriteName + -1;
				return;
			}
			// subValue - startIndex works out to spriteIndex modulo maxIndex, the table slot; for
			// example maxIndex 9 and spriteIndex 11 give slot 2.
			subValue = spriteIndex % (maxIndex) + (startIndex);

			try
			{
				sprite.spriteName = names[subValue - startIndex];
			}
			catch (System.Exception e)
			{
				Debug.Log("GIFAni Update names:"+(subValue - startIndex));
				Debug.Log(subValue + ":" + startIndex + ":" + maxIndex + ":" + spriteIndex);
			}
			
			// After one full pass of maxIndex frames with playOnce set, the object is deactivated
			// and the sprite switches to the "null_" series.
			if(runOverDestroy && (spriteIndex >= maxIndex) && runOverDestroy)
			{
				gameObject.SetActive (false);
				spriteName = "null_";
				sprite.spriteName = spriteName + (subValue);
              
			}
		}
		
	}
}
