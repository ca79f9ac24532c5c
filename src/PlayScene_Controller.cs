using System.Collections.Generic;
using UnityEngine;
using ChemiJson;

/// <summary>
/// The run of one explorer through the stages of the selected map. In each stage the unit fights
/// the stage's monsters, then walks to its end, where the stage is cleared and what it holds is
/// picked up. The run ends when the player leaves it (PlayScene_WebRequest.ExploreExit).
/// </summary>
public class PlayScene_Controller : MonoBehaviour
{
    public class Stage
    {
        public int m_iId;
        public bool m_isClear;

        // What the server rolled for the stage in the explore/start answer.
        public int m_iGold;
        public int m_iRuby;
        public int m_iAdBuffPackId;
        public List<CharacterManager.TempCharacterOwn> m_lCharacterList = new List<CharacterManager.TempCharacterOwn>();
    }

    public class RescueCharacter
    {
        public CharacterManager.TempCharacterOwn m_pTempCharacterOwn;
    }

    public PlayScene_WebRequest m_pPlayWebRequest;
    public PlayScene_CharacterUnit m_pChar;
    public UI_FeedbackPanel m_pFeedBackPanel;

    public GameObject m_pHud;
    public GameObject m_pResultPanel;
    public GameObject m_pMarketPanel;
    public LobbyScene_RewardResultPanel m_pRewardResultPanel;
    public PlayScene_AdBox m_pAdBox;

    public UIGrid m_pCharacterGrid;
    public GameObject m_pCharacterContentRes;

    // Distance the unit walks through a stage.
    public float m_fStageLength;

    public float m_fGameTimer;
    public int m_iGetGold;
    public int m_iGetRuby;
    public int m_iGetExp;
    public Dictionary<int, int> m_dGetItemList = new Dictionary<int, int>();
    public List<int> m_lKillMonsterList = new List<int>();
    public List<RescueCharacter> m_lGetCharacterList = new List<RescueCharacter>();

    public bool m_isAdRevival;  //광고 부활 가능 여부 (한 번)
    public bool m_isGetAdBox;   //광고 상자를 만났는지

    private Dictionary<int, Stage> m_dStageMap = new Dictionary<int, Stage>();
    private int m_iNowStageNum;

    private List<MonsterManager.MonsterData> m_lStageMonsterList = new List<MonsterManager.MonsterData>();
    private float m_fMonsterHp;
    private float m_fStageMoveDistance;

    private bool m_isArrive;

    private void Start()
    {
        JsonObjectCollection exploreData = SceneTransManager.GetInst().GetExploreData();
        CharacterManager.CharacterOwn character = SceneTransManager.GetInst().GetPlayCharacter();

        m_isAdRevival = true;

        MapManager.MapData mapData = MapManager.GetInst().GetNowSelectMap();
        JsonArrayCollection stageCollection = (JsonArrayCollection)GetField(exploreData, "stages");

        for (int i = 0; i < mapData.m_aStageData.Length; i++)
        {
            Stage stage = new Stage();
            stage.m_iId = mapData.m_aStageData[i];

            if (stageCollection != null && i < stageCollection.Count)
            {
                ParseStage(stage, (JsonObjectCollection)stageCollection[i]);
            }

            m_dStageMap.Add(i + 1, stage);
        }

        // The answer carries the explorer's full HP and RP (maxHp, maxRp, named after the members);
        // without them the explorer's present values are its full ones.
        JsonObject maxHp = GetField(exploreData, "maxHp");
        JsonObject maxRp = GetField(exploreData, "maxRp");

        // Walking speed is the citizen ability of the explorer's level.
        int level = CharacterManager.GetInst().GetCitizenLevelByExp(character.GetExp());
        float moveSpeed = AbilityTableManager.GetInst().GetAbilityData(level).m_iSpeed;

        m_pChar.Init(character,
            maxHp != null ? int.Parse(maxHp.GetValue().ToString()) : character.m_iHp,
            maxRp != null ? int.Parse(maxRp.GetValue().ToString()) : character.m_iRp,
            moveSpeed);

        EnterStage(1);
        HudUpdate();
    }

    private void Update()
    {
        // The run stands still once the unit has arrived or fallen.
        if (!m_isArrive && m_pChar.GetUnitState() != UnitBase.UnitState.Dead)
        {
            m_fGameTimer += Time.deltaTime;

            if (m_lStageMonsterList.Count != 0)
            {
                Fight(Time.deltaTime);
            }
            else
            {
                Move(Time.deltaTime);
            }
        }

        HudUpdate();
    }

    private void OnDestroy()
    {
        // A box left open must not keep the next scene paused.
        Time.timeScale = 1;
    }

    private void ParseStage(Stage stage, JsonObjectCollection data)
    {
        JsonObject gold = GetField(data, "gold");
        JsonObject ruby = GetField(data, "ruby");
        JsonObject adBuffPackId = GetField(data, "adBuffPackId");
        JsonArrayCollection characters = (JsonArrayCollection)GetField(data, "characters");

        if (gold != null)
        {
            stage.m_iGold = int.Parse(gold.GetValue().ToString());
        }

        if (ruby != null)
        {
            stage.m_iRuby = int.Parse(ruby.GetValue().ToString());
        }

        if (adBuffPackId != null)
        {
            stage.m_iAdBuffPackId = int.Parse(adBuffPackId.GetValue().ToString());
        }

        if (characters != null)
        {
            for (int i = 0; i < characters.Count; i++)
            {
                stage.m_lCharacterList.Add(ParseTempCharacter((JsonObjectCollection)characters[i]));
            }
        }
    }

    // A citizen to rescue, with the fields explore/exit sends back for it.
    private CharacterManager.TempCharacterOwn ParseTempCharacter(JsonObjectCollection data)
    {
        CharacterManager.TempCharacterOwn character = new CharacterManager.TempCharacterOwn();
        character.m_pData = new CharacterManager.CharacterData();
        character.m_lEquipItem = new List<ItemManager.Item>();

        character.m_pData.m_strName = data["name"].GetValue().ToString();
        character.m_pData.m_iGrade = int.Parse(data["grade"].GetValue().ToString());
        character.m_pData.m_iRareType = int.Parse(data["rareType"].GetValue().ToString());
        character.m_pData.m_iSexType = int.Parse(data["sexType"].GetValue().ToString());
        character.m_pData.m_iSkinColorId = int.Parse(data["skinColorId"].GetValue().ToString());
        character.m_pData.m_iHairId = int.Parse(data["hairId"].GetValue().ToString());
        character.m_pData.m_iFaceId = int.Parse(data["faceId"].GetValue().ToString());
        character.m_pData.m_iJobId = int.Parse(data["jobId"].GetValue().ToString());
        character.m_pData.m_iStartPollutionLevel = int.Parse(data["pollutionLevel"].GetValue().ToString());

        JsonObject suit = GetField(data, "itemSuitId");
        JsonObject mask = GetField(data, "itemMaskId");

        if (suit != null)
        {
            ItemManager.Item item = new ItemManager.Item();
            item.m_iId = int.Parse(suit.GetValue().ToString());
            item.m_iCount = 1;
            character.m_lEquipItem.Add(item);
        }

        if (mask != null)
        {
            ItemManager.Item item = new ItemManager.Item();
            item.m_iId = int.Parse(mask.GetValue().ToString());
            item.m_iCount = 1;
            character.m_lEquipItem.Add(item);
        }

        return character;
    }

    // The named field of an answer, or null when the answer has none.
    private JsonObject GetField(JsonCollection data, string name)
    {
        if (data == null)
        {
            return null;
        }

        for (int i = 0; i < data.Count; i++)
        {
            if (data[i].GetName() == name)
            {
                return data[i];
            }
        }

        return null;
    }

    #region Stage
    private void EnterStage(int stageNum)
    {
        m_iNowStageNum = stageNum;
        m_fStageMoveDistance = 0;
        m_lStageMonsterList.Clear();

        Stage stage = GetNowStage();
        StageManager.StageData stageData = StageManager.GetInst().GetStageById(stage.m_iId);

        // One monster set of the stage, by its rates; each row of the set is one monster.
        MonsterManager.MonsterSetData monsterSet = MonsterManager.GetInst().GetMonsterSetData(GetRandomValue(stageData.m_aMonsterSetRate));

        if (monsterSet != null)
        {
            for (int i = 0; i < monsterSet.m_aSet.GetLength(0); i++)
            {
                m_lStageMonsterList.Add(MonsterManager.GetInst().GetMonsterData(monsterSet.m_aSet[i, 0]));
            }
        }

        if (m_lStageMonsterList.Count != 0)
        {
            m_fMonsterHp = m_lStageMonsterList[0].m_iHp;
        }

        if (stage.m_iAdBuffPackId != 0)
        {
            OpenAdBox(stage.m_iAdBuffPackId);
        }
    }

    // The unit and the monster in front of it hurt each other; the damages are per second.
    private void Fight(float deltaTime)
    {
        MonsterManager.MonsterData monster = m_lStageMonsterList[0];

        m_pChar.SetAttack();
        m_fMonsterHp -= m_pChar.GetAp() * deltaTime;

        if (m_fMonsterHp <= 0)
        {
            KillMonster(monster);
            return;
        }

        m_pChar.Damage(monster.m_iCollisionDamage * deltaTime, monster.m_iPollutionDamage * deltaTime);
    }

    private void KillMonster(MonsterManager.MonsterData monster)
    {
        m_lKillMonsterList.Add(monster.m_iId);
        m_iGetExp += monster.m_iExp;

        // The stage's monster reward, then the monster's own drops.
        StageManager.StageData stageData = StageManager.GetInst().GetStageById(GetNowStage().m_iId);
        AddItem(GetRandomValue(stageData.m_aMonsterItemSetRate), 1);

        if (monster.li_MonsterDrop != null)
        {
            for (int i = 0; i < monster.li_MonsterDrop.Count; i++)
            {
                AddItem(GetRandomValue(monster.li_MonsterDrop[i].m_aMonsterItemSetRate),
                    GetRandomValue(monster.li_MonsterDrop[i].m_aMonsterItemCntRate));
            }
        }

        m_lStageMonsterList.RemoveAt(0);

        if (m_lStageMonsterList.Count != 0)
        {
            m_fMonsterHp = m_lStageMonsterList[0].m_iHp;
        }
    }

    private void Move(float deltaTime)
    {
        m_pChar.SetMove();
        m_fStageMoveDistance += m_pChar.GetNowSpeed() * deltaTime;

        if (m_fStageMoveDistance >= m_fStageLength)
        {
            ClearStage();
        }
    }

    private void ClearStage()
    {
        Stage stage = GetNowStage();
        stage.m_isClear = true;

        // The stage's box, then what the server placed in the stage.
        StageManager.StageData stageData = StageManager.GetInst().GetStageById(stage.m_iId);
        AddItem(GetRandomValue(stageData.m_aBoxItemSetRate), 1);

        m_iGetGold += stage.m_iGold;
        m_iGetRuby += stage.m_iRuby;

        for (int i = 0; i < stage.m_lCharacterList.Count; i++)
        {
            RescueCharacter rescue = new RescueCharacter();
            rescue.m_pTempCharacterOwn = stage.m_lCharacterList[i];
            m_lGetCharacterList.Add(rescue);
        }

        if (m_iNowStageNum < m_dStageMap.Count)
        {
            EnterStage(m_iNowStageNum + 1);
        }
        else
        {
            m_isArrive = true;
            m_pChar.SetIdle();
            OpenResultPanel();
        }
    }

    private void AddItem(int itemId, int count)
    {
        if (itemId == 0 || count <= 0)
        {
            return;
        }

        if (m_dGetItemList.ContainsKey(itemId))
        {
            m_dGetItemList[itemId] += count;
        }
        else
        {
            m_dGetItemList.Add(itemId, count);
        }
    }

    // A value picked by the rates of a [value, rate] table; 0 when the table is empty.
    private int GetRandomValue(int[,] rates)
    {
        if (rates == null || rates.GetLength(0) == 0)
        {
            return 0;
        }

        return SubUtill.GetTwoArrayRandomValue(rates);
    }

    public Dictionary<int, Stage> GetStageMap()
    {
        return m_dStageMap;
    }

    public int GetNowStageNum()
    {
        return m_iNowStageNum;
    }

    public Stage GetNowStage()
    {
        return m_dStageMap[m_iNowStageNum];
    }

    // Cleared when every stage of the map is.
    public bool GetClear()
    {
        foreach (KeyValuePair<int, Stage> rData in m_dStageMap)
        {
            if (!rData.Value.m_isClear)
            {
                return false;
            }
        }

        return true;
    }
    #endregion

    #region AdBox
    // The run waits while the box is open.
    private void OpenAdBox(int buffPackId)
    {
        m_isGetAdBox = true;

        Time.timeScale = 0;
        m_pChar.SetNowSpeed(0);

        m_pAdBox.OpenBox(buffPackId);
        m_pChar.SetNowAdBox(m_pAdBox);
    }

    // Leaves the box without its buffs and goes on.
    public void CloseAdBox()
    {
        Time.timeScale = 1;
        m_pChar.SetNowSpeed(m_pChar.GetMoveSpeed());

        m_pChar.GetNowAdBox().CloseBox();
        m_pChar.SetNowAdBox(null);
    }
    #endregion

    #region UI
    private void HudUpdate()
    {
        m_pHud.transform.Find("StageLabel").GetComponent<UILabel>().text = m_iNowStageNum + " / " + m_dStageMap.Count;
        m_pHud.transform.Find("TimeLabel").GetComponent<UILabel>().text = SubUtill.GetTimeBySecond(m_fGameTimer);
        m_pHud.transform.Find("HpLabel").GetComponent<UILabel>().text = m_pChar.m_pCharacterOwn.m_iHp + " / " + m_pChar.GetMaxHp();
        m_pHud.transform.Find("RpLabel").GetComponent<UILabel>().text = (int)m_pChar.GetRp() + " / " + m_pChar.GetMaxRp();
        m_pHud.transform.Find("GoldLabel").GetComponent<UILabel>().text = m_iGetGold.ToString();
        m_pHud.transform.Find("RubyLabel").GetComponent<UILabel>().text = m_iGetRuby.ToString();
    }

    // At the end of the map, or when the unit falls: what the run got, and the revivals while it can.
    public void OpenResultPanel()
    {
        HudUpdate();

        bool isDead = m_pChar.GetUnitState() == UnitBase.UnitState.Dead;

        m_pResultPanel.SetActive(true);
        m_pResultPanel.transform.Find("RevivalBtn").gameObject.SetActive(isDead);
        m_pResultPanel.transform.Find("AdRevivalBtn").gameObject.SetActive(isDead && m_isAdRevival);

        m_pResultPanel.transform.Find("NowGoods/GoldLabel").GetComponent<UILabel>().text = PlayerManager.GetInst().GetGold().ToString();
        m_pResultPanel.transform.Find("NowGoods/RubyLabel").GetComponent<UILabel>().text = PlayerManager.GetInst().GetRuby().ToString();
        m_pResultPanel.transform.Find("GetGoldLabel").GetComponent<UILabel>().text = m_iGetGold.ToString();
        m_pResultPanel.transform.Find("GetRubyLabel").GetComponent<UILabel>().text = m_iGetRuby.ToString();
        m_pResultPanel.transform.Find("GetExpLabel").GetComponent<UILabel>().text = m_iGetExp.ToString();
        m_pResultPanel.transform.Find("TimeLabel").GetComponent<UILabel>().text = SubUtill.GetTimeBySecond(m_fGameTimer);

        int childCount = m_pCharacterGrid.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            DestroyImmediate(m_pCharacterGrid.transform.GetChild(0).gameObject);
        }

        for (int i = 0; i < m_lGetCharacterList.Count; i++)
        {
            NGUITools.AddChild(m_pCharacterGrid.gameObject, m_pCharacterContentRes).GetComponent<PlayScene_CharacterContent>().Init(m_lGetCharacterList[i].m_pTempCharacterOwn);
        }

        m_pCharacterGrid.Reposition();
    }

    public void AdRevivalBtn()
    {
        if (m_isAdRevival)
        {
            AdManager.Instance.PlayAd(AdManager.State.AdRevival);
        }
    }

    public void OpenMarketPanel()
    {
        m_pMarketPanel.SetActive(true);
    }

    public void CloseMarketPanel()
    {
        m_pMarketPanel.SetActive(false);
    }

    public void OpenRewardResultPanel(LobbyScene_RewardResultPanel.PanelState state, LobbyScene_RewardResultPanel.BoxType boxType)
    {
        m_pRewardResultPanel.OpenPanel(state, boxType);
    }

    public void OpenOkPanel(string str, UI_Ok.State state)
    {
        m_pFeedBackPanel.gameObject.SetActive(true);
        m_pFeedBackPanel.OpenOkPanel(str, state);
    }

    public void OpenLoadingPanel(string str)
    {
        m_pFeedBackPanel.gameObject.SetActive(true);
        m_pFeedBackPanel.OpenLoadingPanel(str);
    }

    public void CloseLoadingPanel()
    {
        m_pFeedBackPanel.CloseLoadingPanel();
    }
    #endregion
}
