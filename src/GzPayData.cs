/*
 * Caches the store's diamond product list in a static field on the first Start and looks products
 * up by id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
public class GzPayData : MonoBehaviour {

    public static List<DiamondItemData> list = null;
    
    
    void Start () {
        initStoreData();
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    public void initStoreData() {
        if (list == null) {
            list = Singleton<StoreDataManager>.Instance.getDiamondDataList();
        }
    }




    /// <summary>
    /// Linear search by id; returns null both when the list has not been loaded yet and when no
    /// product matches.
    /// </summary>
    public static DiamondItemData GetDiamondItemDataOfID(string productId) {

        if (list == null) {
            Debug.LogError("购买道具信息为空");
            return null;
        }


        for (int i = 0; i < list.Count; i++) {
            if (list[i].id == productId) {
                return list[i];
            }
        }
        return null;
    }
}
