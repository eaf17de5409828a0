/*
 * Gives the Inspector a set of debug checkboxes, each of which triggers one action against saved
 * player data: clearing or printing PlayerPrefs entries, locking or unlocking a hero skin,
 * reloading skin data, or logging guide and hero status. Update polls every flag each frame. Each
 * one-shot flag is set back to false before its action runs, so ticking it fires the action once.
 */
using UnityEngine;
using System.Xml.Serialization;

public class AlriDorManager : MonoBehaviour {



    public bool clearAll;
    public bool printAll;

    public bool buySkin;
    public bool closeSkin;

    /// <summary>
    /// Hero id used by the skin unlock, skin lock and hero status actions; defaults to 1.
    /// </summary>
    public int hero_id = 1;

    public bool testInitSkin;
    public bool testUnLoakHero;

    public bool clearSkin;


    public bool printGuidManager;


    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // This flag is never reset, so the guide message is logged on every frame while it stays
        // ticked.
        if (printGuidManager) {
            printGuidManagerLogic();
        }
        if (clearAll) {
            clearAll = false;
            clearAllLogic();
        }
        if (buySkin) {
            buySkin = false;
            Singleton<UserDataManager>.Instance.setUnlockSkinId(hero_id, true);
        }

        if (closeSkin) {
            closeSkin = false;
            Singleton<UserDataManager>.Instance.setUnlockSkinId(hero_id, false);
        }




        if (printAll) {
            printAll = false;
            printAllLogic();
        }

        if (testInitSkin) {
            testInitSkin = false;
            testInitSkinLogic();
        }

        if (testUnLoakHero) {
            testUnLoakHero = false;
            testUnLoakHeroLogic();
        }



        if (clearSkin) {
            clearSkin = false;
            AlriDor_ClearAllData.clearSkin();
        }

    }

    void clearAllLogic() {
        AlriDor_ClearAllData.clearAllData();
    }

    void printAllLogic() {
        AlriDor_ClearAllData.printAllPrefs();
    }

    void testInitSkinLogic() {
        Singleton<HeroSkinManager>.Instance.initData();
        Debug.LogError(Singleton<HeroSkinManager>.Instance.getMessage());
    }

    void testUnLoakHeroLogic() {
        HeroSkinManager.GetHeroSta(hero_id);
    }

    void printGuidManagerLogic() {
        Debug.LogError(GuideManager.getMessage());
    }
}
