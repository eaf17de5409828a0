using System.Collections.Generic;

/// <summary>
/// The store's goods, read once from two tables: CSV/store_diamond_config (what is bought with
/// money: diamonds, cards and the offers sold beside them) and CSV/store_gold_config (coins bought
/// with diamonds). Each is tab-separated under a header row, one column a field, in field order.
/// </summary>
public class StoreDataManager : Singleton<StoreDataManager>
{
    private List<DiamondItemData> diamondDataList;
    private List<GlodItemData> glodDataList;

    public List<DiamondItemData> getDiamondDataList()
    {
        if (diamondDataList == null)
        {
            diamondDataList = new List<DiamondItemData>();
            foreach (string[] c in LoadSkill.readTable("CSV/store_diamond_config"))
            {
                DiamondItemData item = new DiamondItemData();
                item.id = c[0];
                item.type = int.Parse(c[1]);
                item.isShow = int.Parse(c[2]);
                item.cardType = int.Parse(c[3]);
                item.tag = int.Parse(c[4]);
                item.count = int.Parse(c[5]);
                item.weekCardcount = int.Parse(c[6]);
                item.picId = c[7];
                item.price = c[8];
                item.zhekou = c[9];
                item.description = c[10];
                diamondDataList.Add(item);
            }
        }
        return diamondDataList;
    }

    public List<GlodItemData> getGlodDataList()
    {
        if (glodDataList == null)
        {
            glodDataList = new List<GlodItemData>();
            foreach (string[] c in LoadSkill.readTable("CSV/store_gold_config"))
            {
                GlodItemData item = new GlodItemData();
                item.id = c[0];
                item.isShow = int.Parse(c[1]);
                item.tag = int.Parse(c[2]);
                item.count = int.Parse(c[3]);
                item.picId = c[4];
                item.consumeDiamond = int.Parse(c[5]);
                item.zhekou = c[6];
                item.description = c[7];
                glodDataList.Add(item);
            }
        }
        return glodDataList;
    }
}
