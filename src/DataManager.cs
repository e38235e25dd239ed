// The skin table, shipped in code.
using System.Collections.Generic;

/// <summary>
/// One shared instance holds the skin table, created when the class is first used.
/// </summary>
public class DataManager
{
    public static DataManager m_SkinDataManager = new DataManager();

    // type 1: 玩家皮肤(唯一的一类)
    private List<SkinData> skinDataList = new List<SkinData>
    {
        new SkinData(0, SkinName.Game_0.ToString(), SkinName.Game_0.ToString(), "Classic", 0, 0),
        new SkinData(1, SkinName.Game_1.ToString(), SkinName.Game_1.ToString(), "Ruby", 0, 100),
        new SkinData(2, SkinName.Game_2.ToString(), SkinName.Game_2.ToString(), "Ocean", 1, 3),
        new SkinData(3, SkinName.Game_3.ToString(), SkinName.Game_3.ToString(), "Forest", 2, 2),
        new SkinData(4, SkinName.Game_4.ToString(), SkinName.Game_4.ToString(), "Gold", 0, 300),
    };

    // 找不到返回 null
    public SkinData GetData(int type, int id)
    {
        if (type != 1)
        {
            return null;
        }
        // Returns the first entry with a matching ID.
        return skinDataList.Find(data => data.ID == id);
    }

    public List<SkinData> GetDataList(int type)
    {
        // Type 1 returns the live table, so changes made by a caller alter it; any other type gets
        // a new empty list on each call.
        return type == 1 ? skinDataList : new List<SkinData>();
    }
}
