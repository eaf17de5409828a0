/*
 * Builds, once at construction, the list of skin configs that UserDataManager reports as unlocked
 * by config id, in config order; the selection panel creates one in its Start, so later unlocks
 * need a new instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class QualifyingSelectProxy
{
    private List<SkinItemConfig> staticHeroList = new List<SkinItemConfig>();

    public QualifyingSelectProxy()
    {
        staticHeroList = Singleton<ConditionManager>.Instance.getSkinConfigItem();
        UnLockHeroList = new List<SkinItemConfig>();
        RefeshUnLockHero();
    }

    public List<SkinItemConfig> UnLockHeroList
    {
        get;
        private set;
    }

    private void RefeshUnLockHero()
    {
        UnLockHeroList.Clear();
        for (int i = 0; i < staticHeroList.Count; i++)
        {
            SkinItemConfig configItem = staticHeroList[i];
            if (Singleton<UserDataManager>.Instance.getIsUnlockSkinId(configItem.id))
            {
                UnLockHeroList.Add(configItem);
            }
        }
    }
}
