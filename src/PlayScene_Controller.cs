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
    private float m_fLongAttackTimer;
    private float m_fStageMoveDistance;

    private bool m_isArrive;

    private void Start()
    {
        JsonObjectCollection exploreData = SceneTransManager.GetInst().GetExploreData();
        CharacterManager.CharacterOwn character = SceneTransManager.GetInst().GetPlayCharacter();

        m_isAdRevival = true;

        int[] stageIds = MapManager.GetInst().GetNowSelectMap().m_aStageData;
        // What each stage holds, named from the member m_dStageMap, as the first commit names none.
        JsonArrayCollection stages = (JsonArrayCollection)exploreData["stageMap"];

        for (int i = 0; i < stageIds.Length; i++)
        {
            Stage stage = new Stage();
            stage.m_iId = stageIds[i];

            if (stages != null && i < stages.Count)
            {
                ParseStage(stage, (JsonObjectCollection)stages[i]);
            }

            m_dStageMap.Add(i + 1, stage);
        }

        // The answer carries the explorer's full HP and RP (maxHp, maxRp, named after the members);
        // without them the explorer's present values are its full ones. Walking speed is the citizen
        // ability of the explorer's level.
        int level = CharacterManager.GetInst().GetCitizenLevelByExp(character.GetExp());
        m_pChar.Init(character, exploreData.GetInt("maxHp", character.m_iHp), exploreData.GetInt("maxRp", character.m_iRp),
            AbilityTableManager.GetInst().GetAbilityData(level).m_iSpeed);

        EnterStage(1);
    }

    private void Update()
    {
        // The run stands still once the unit has arrived or fallen.
        if (m_isArrive || m_pChar.GetUnitState() == UnitBase.UnitState.Dead)
        {
            return;
        }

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

    private void OnDestroy()
    {
        // A box left open must not keep the next scene paused; the missiles go with the scene.
        Time.timeScale = 1;
        ObjPoolManager.GetInst().UnLoadObj();
    }

    // Fields named from Stage's members; its characters as the login answer names a list of them.
    private void ParseStage(Stage stage, JsonObjectCollection data)
    {
        stage.m_iGold = data.GetInt("gold", 0);
        stage.m_iRuby = data.GetInt("ruby", 0);
        stage.m_iAdBuffPackId = data.GetInt("adBuffPackId", 0);

        JsonArrayCollection characters = (JsonArrayCollection)data["characters"];

        for (int i = 0; characters != null && i < characters.Count; i++)
        {
            stage.m_lCharacterList.Add(ParseTempCharacter((JsonObjectCollection)characters[i]));
        }
    }

    // A citizen to rescue, with the fields explore/exit sends back for it.
    private CharacterManager.TempCharacterOwn ParseTempCharacter(JsonObjectCollection data)
    {
        CharacterManager.TempCharacterOwn character = new CharacterManager.TempCharacterOwn();
        CharacterManager.CharacterData characterData = character.m_pData;

        characterData.m_strName = data.GetString("name", string.Empty);
        characterData.m_iGrade = data.GetInt("grade", 0);
        characterData.m_iRareType = data.GetInt("rareType", 0);
        characterData.m_iSexType = data.GetInt("sexType", 0);
        characterData.m_iSkinColorId = data.GetInt("skinColorId", 0);
        characterData.m_iHairId = data.GetInt("hairId", 0);
        characterData.m_iFaceId = data.GetInt("faceId", 0);
        characterData.m_iJobId = data.GetInt("jobId", 0);
        characterData.m_iStartPollutionLevel = data.GetInt("pollutionLevel", 0);

        foreach (string equip in new string[] { "itemSuitId", "itemMaskId" })
        {
            if (data[equip] != null)
            {
                character.m_lEquipItem.Add(new ItemManager.Item(data.GetInt(equip, 0), 1));
            }
        }

        return character;
    }

    #region Stage
    private void EnterStage(int stageNum)
    {
        m_iNowStageNum = stageNum;
        m_fStageMoveDistance = 0;

        // One monster set of the stage, by its rates; each row of the set is one monster. The missiles
        // of the monsters that shoot are pooled.
        StageManager.StageData stageData = StageManager.GetInst().GetStageById(GetNowStage().m_iId);
        MonsterManager.MonsterSetData monsterSet = MonsterManager.GetInst().GetMonsterSetData(SubUtill.GetTwoArrayRandomValue(stageData.m_aMonsterSetRate));

        for (int i = 0; monsterSet != null && i < monsterSet.m_aSet.GetLength(0); i++)
        {
            MonsterManager.MonsterData monster = MonsterManager.GetInst().GetMonsterData(monsterSet.m_aSet[i, 0]);
            m_lStageMonsterList.Add(monster);

            if (monster.m_iLongAttackMissileId != 0 && ObjPoolManager.GetInst().GetMissilePool(GetMissileKey(monster)) == null)
            {
                ObjPoolManager.GetInst().LoadMissilePool(GetMissileKey(monster), 1);
            }
        }

        if (m_lStageMonsterList.Count != 0)
        {
            m_fMonsterHp = m_lStageMonsterList[0].m_iHp;
        }

        if (GetNowStage().m_iAdBuffPackId != 0)
        {
            OpenAdBox(GetNowStage().m_iAdBuffPackId);
        }
    }

    private string GetMissileKey(MonsterManager.MonsterData monster)
    {
        return MissileManager.GetInst().GetMissileData(monster.m_iLongAttackMissileId).m_strResName;
    }

    // The unit and the monster in front of it hurt each other; the damages are per second. A monster
    // with a long attack also shoots a missile of its pool at each delay.
    private void Fight(float deltaTime)
    {
        MonsterManager.MonsterData monster = m_lStageMonsterList[0];

        m_fMonsterHp -= m_pChar.GetAp() * deltaTime;

        if (m_fMonsterHp <= 0)
        {
            KillMonster(monster);
            return;
        }

        float hpDamage = monster.m_iCollisionDamage * deltaTime;

        if (monster.m_iLongAttackMissileId != 0 && (m_fLongAttackTimer += deltaTime) >= monster.m_fLongAttackDelay)
        {
            m_fLongAttackTimer = 0;
            ObjPoolManager.GetInst().GetMissilePool(GetMissileKey(monster)).PopObject().SetActive(true);
            hpDamage += monster.m_iLongAttackDamage;
        }

        m_pChar.Damage(hpDamage, monster.m_iPollutionDamage * deltaTime);
    }

    private void KillMonster(MonsterManager.MonsterData monster)
    {
        m_lKillMonsterList.Add(monster.m_iId);
        m_iGetExp += monster.m_iExp;

        // Its missiles fall with it.
        m_fLongAttackTimer = 0;
        if (monster.m_iLongAttackMissileId != 0)
        {
            ObjPoolManager.GetInst().MissilePoolAllPush(GetMissileKey(monster));
        }

        // The stage's monster reward, then the monster's own drops.
        StageManager.StageData stageData = StageManager.GetInst().GetStageById(GetNowStage().m_iId);
        AddItem(SubUtill.GetTwoArrayRandomValue(stageData.m_aMonsterItemSetRate), 1);

        for (int i = 0; i < monster.li_MonsterDrop.Count; i++)
        {
            AddItem(SubUtill.GetTwoArrayRandomValue(monster.li_MonsterDrop[i].m_aMonsterItemSetRate),
                SubUtill.GetTwoArrayRandomValue(monster.li_MonsterDrop[i].m_aMonsterItemCntRate));
        }

        m_lStageMonsterList.RemoveAt(0);

        if (m_lStageMonsterList.Count != 0)
        {
            m_fMonsterHp = m_lStageMonsterList[0].m_iHp;
        }
    }

    private void Move(float deltaTime)
    {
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
        AddItem(SubUtill.GetTwoArrayRandomValue(StageManager.GetInst().GetStageById(stage.m_iId).m_aBoxItemSetRate), 1);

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
            OpenResultPanel();
        }
    }

    private void AddItem(int itemId, int count)
    {
        if (itemId == 0 || count <= 0)
        {
            return;
        }

        m_dGetItemList.TryGetValue(itemId, out int haveCount);
        m_dGetItemList[itemId] = haveCount + count;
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
    // At the end of the map, or when the unit falls: the goods, the rescued citizens, and the revivals
    // while it can.
    public void OpenResultPanel()
    {
        bool isDead = m_pChar.GetUnitState() == UnitBase.UnitState.Dead;

        m_pResultPanel.SetActive(true);
        m_pResultPanel.transform.Find("RevivalBtn").gameObject.SetActive(isDead);
        m_pResultPanel.transform.Find("AdRevivalBtn").gameObject.SetActive(isDead && m_isAdRevival);

        m_pResultPanel.transform.Find("NowGoods/GoldLabel").GetComponent<UILabel>().text = PlayerManager.GetInst().GetGold().ToString();
        m_pResultPanel.transform.Find("NowGoods/RubyLabel").GetComponent<UILabel>().text = PlayerManager.GetInst().GetRuby().ToString();
        m_pResultPanel.transform.Find("GetGoldLabel").GetComponent<UILabel>().text = m_iGetGold.ToString();
        m_pResultPanel.transform.Find("GetRubyLabel").GetComponent<UILabel>().text = m_iGetRuby.ToString();

        for (int i = m_pCharacterGrid.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(m_pCharacterGrid.transform.GetChild(i).gameObject);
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
