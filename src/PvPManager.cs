using System.Collections.Generic;
using ChemiJson;

/// <summary>
/// The PvP battle in progress: the opponent found by pvp/match, the random seed and the player's
/// strikers from pvp/battleStart, the result, and last season's rank from pvp/getWeeklyRank. The
/// answer parts are kept as plain values (dictionaries, lists, strings, numbers) so they can be
/// sent back in pvp/battleEnd's report.
/// </summary>
public class PvPManager
{
    public bool m_isWin;
    public int m_iSeed;
    public List<CharacterManager.CharacterOwn> m_lBattleUnitList;
    public object m_pEnemyData;
    public object m_pMyStrikers;
    public object m_pPrevSeasonRankData;

    private static PvPManager m_pInst;

    public PvPManager()
    {
        m_lBattleUnitList = new List<CharacterManager.CharacterOwn>();
    }

    static public PvPManager GetInst()
    {
        if (m_pInst == null)
            m_pInst = new PvPManager();
        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    public int GetSeed()
    {
        return m_iSeed;
    }

    /// <summary>
    /// pvp/match: the opponent is the answer's "enemyData" (field name from the member).
    /// </summary>
    public void ParseMatchData(JsonObjectCollection data)
    {
        m_pEnemyData = ToPlainValue(data["enemyData"]);
    }

    /// <summary>
    /// pvp/battleStart: "seed" and "myStrikers" of the answer (field names from the members); the
    /// characters sent (characterSrls) become the battle units.
    /// </summary>
    public void ParseBattleStartData(JsonObjectCollection data, List<CharacterManager.CharacterOwn> battleUnits)
    {
        m_iSeed = int.Parse(data["seed"].GetValue().ToString());
        m_pMyStrikers = ToPlainValue(data["myStrikers"]);
        m_isWin = false;

        m_lBattleUnitList.Clear();
        m_lBattleUnitList.AddRange(battleUnits);
    }

    /// <summary>
    /// pvp/getWeeklyRank: "prevSeasonRankData" (field name from the member), null when there is no
    /// season reward to show.
    /// </summary>
    public void ParseWeeklyRankData(JsonObjectCollection data)
    {
        m_pPrevSeasonRankData = ToPlainValue(data["prevSeasonRankData"]);
    }

    // A JSON value as plain .NET values: objects as Dictionary<string, object>, arrays as
    // List<object>, null for a missing member.
    private static object ToPlainValue(JsonObject json)
    {
        if (json == null)
            return null;

        JsonObjectCollection obj = json as JsonObjectCollection;
        if (obj != null)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            for (int i = 0; i < obj.Count; i++)
                dict[obj[i].GetName()] = ToPlainValue(obj[i]);
            return dict;
        }

        JsonArrayCollection array = json as JsonArrayCollection;
        if (array != null)
        {
            List<object> list = new List<object>();
            for (int i = 0; i < array.Count; i++)
                list.Add(ToPlainValue(array[i]));
            return list;
        }

        return json.GetValue();
    }
}
