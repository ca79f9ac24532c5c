using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class PlayScene_Controller : MonoBehaviour
{
    public Dictionary<int, int> m_dGetItemList;
    public int m_fGameTimer;
    public int m_iGetExp;
    public int m_iGetGold;
    public int m_iGetRuby;
    public bool m_isAdRevival;
    public bool m_isGetAdBox;
    public List<PlayScene_Controller.RescueCharacter> m_lGetCharacterList;
    public List<int> m_lKillMonsterList;
    public PlayScene_CharacterUnit m_pChar;
    public GameObject m_pResultPanel;
    public void CloseLoadingPanel() { }
    public void CloseMarketPanel() { }
    public object GetClear() { return default; }
    public PlayScene_Controller.Stage GetNowStage() { return default; }
    public int GetNowStageNum() { return default; }
    public Dictionary<int, PlayScene_Controller.Stage> GetStageMap() { return default; }
    public void OpenLoadingPanel(string str) { }
    public void OpenOkPanel(string str, UI_Ok.State state) { }
    public void OpenRewardResultPanel(LobbyScene_RewardResultPanel.PanelState PlayMarket, LobbyScene_RewardResultPanel.BoxType eRewardBoxType) { }
    public class Stage
    {
        public int m_iId;
        public bool m_isClear;
    }
    public class RescueCharacter
    {
        public CharacterManager.TempCharacterOwn m_pTempCharacterOwn;
    }
}
