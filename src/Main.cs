using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// The data hub: loads the game data once and hands out the one user record, level records and
/// schema keys.
/// </summary>
public class Main
{
    private static Main sington;

    private GDEUserDataData userData;

    public static Main Sington()
    {
        if (sington == null)
        {
            sington = new Main();
            GDEDataManager.Init("gde_data");
            GDEDataManager.DataDictionary.TryGetCustom(GDEItemKeys.UserData_UserData, out sington.userData);
        }
        return sington;
    }

    public GDEUserDataData GetUserData()
    {
        return userData;
    }

    /// <summary>
    /// Index 0 is level1; an index past the data gives an empty record with no stars.
    /// </summary>
    public GDELevelDataData GetNowLevelData(int i)
    {
        List<string> levels = GetKeysBySchema("LevelData");
        GDELevelDataData data = new GDELevelDataData();
        if (i < levels.Count)
        {
            GDEDataManager.DataDictionary.TryGetCustom(levels[i], out data);
        }
        return data;
    }

    public List<string> GetKeysBySchema(string schema)
    {
        List<string> keys;
        GDEDataManager.GetAllDataKeysBySchema(schema, out keys);
        return keys;
    }

    public Dictionary<string, object> GetGameDate()
    {
        return GDEDataManager.DataDictionary;
    }
}
