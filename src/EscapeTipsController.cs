/*
 * Shows the circle status text at the top of the screen. Update refreshes it every half second,
 * and only while in game, by comparing elapsed server seconds against the
 * EscapeConfig.toxicSmogInfos phases. A wait phase shows a countdown in the normal colour, a
 * spreading phase shows a colour tween, and after the circle ends a final message appears. It also
 * updates the minimap's safe radius or hides its flag.
 */
using UnityEngine;
using LitJson;

public class EscapeTipsController : MonoBehaviour {
    int lastTime;
    float lastUpdateTime;
    long serverTime;
    UILabel Label;
    TweenColor tween;
    Color color;
	// Use this for initialization
	void Awake () {
        Label = GetComponent<UILabel>();
        color = Label.color;
        tween = GetComponent<TweenColor>();
	}
	
	// Update is called once per frame
	void Update () {
        if (!Singleton<TempNetData>.Instance.isInGame)
        {
            return;
        }

        lastUpdateTime += Time.deltaTime;
        // Throttles the text refresh to every 0.5 s of accumulated frame time.
        if ( lastUpdateTime >= 0.5)
        {
            lastUpdateTime = 0;
            refreshCurrentTipsString();
        }
    }

	void Start()
	{
		float targetWidth = GameConfigs.width;
		float targetHeight = GameConfigs.height;

		float ratioW = targetWidth / 1136;
		float ratioH = targetHeight / 640;
		// Uniform scale fitted to a 1136×640 reference, e.g. 2272×1080 gives min(2, 1.6875) =
		// 1.6875, and the label sits 105 scaled units below the top edge.
		float ratio = Mathf.Min(ratioW, ratioH);

		transform.localScale = new Vector3(ratio, ratio, transform.localScale.z);
		transform.localPosition = new Vector3(0, targetHeight / 2 - 105 * ratio, transform.localPosition.z);
	}

    void refreshCurrentTipsString()
    {
        if (Singleton<TempNetData>.Instance.serverTime >= Singleton<TempNetData>.Instance.circleEndTime)
        { 
            Label.text = Singleton<LanguageManager>.Instance.getLanguageByTID("broadcast_gas_spread_3");
            Singleton<MiniMapManager>.Instance.hideFlag();
            return;
        }
        else if (Singleton<TempNetData>.Instance.serverTime <= Singleton<TempNetData>.Instance.circleStartTime)
        {
            Label.text = string.Empty;
            Singleton<MiniMapManager>.Instance.hideFlag();
            return;
        }

        long spaceTime = Singleton<TempNetData>.Instance.serverTime - Singleton<TempNetData>.Instance.circleStartTime;
        int diffTime = (int)spaceTime / 1000;

        string str = string.Empty;
		if(EscapeConfig.toxicSmogInfos != null)
		{
			// Phase a runs from item.sTime exclusive to the next item's sTime inclusive; reaching
			// the last item without a match shows the final message.
			for (int a = 0; a < EscapeConfig.toxicSmogInfos.Count; a++)
			{
				var item = EscapeConfig.toxicSmogInfos[a];
				if (a+1 < EscapeConfig.toxicSmogInfos.Count)
				{
					var next = EscapeConfig.toxicSmogInfos[a + 1];
					if (diffTime > item.sTime && diffTime <= next.sTime)
					{
						Singleton<MiniMapManager>.Instance.setSecurityRadius(item.radius);
						if (item.type == 0)
						{
							// Remaining wait seconds, e.g. sTime 0, wTime 45, diffTime 30 gives
							// 15.
							spaceTime = item.wTime - (diffTime - item.sTime);
							str = string.Format(Singleton<LanguageManager>.Instance.getLanguageByTID("broadcast_gas_spread_1"), spaceTime);

							tween.enabled = false;
							// Restores the colour captured in Awake, because a disabled tween can
							// leave the label mid-colour.
							Label.color = color;
						}
						else
						{
							str = Singleton<LanguageManager>.Instance.getLanguageByTID("broadcast_gas_spread_2");
							tween.enabled = true;
						}

						break;
					}
				}
				else
				{
					str = Singleton<LanguageManager>.Instance.getLanguageByTID("broadcast_gas_spread_3");
					break;
				}
			}
		}

        // An empty string is left when toxicSmogInfos is null, which clears the label.
        Label.text = str;
    }
}
