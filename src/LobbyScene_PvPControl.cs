using UnityEngine;
using System.Collections.Generic;
using ChemiJson;

/// <summary>
/// The open raid (PvP) of the lobby: its panel with the player's record, the previous season's
/// reward, and the replay of a raid report sent by mail.
/// </summary>
public class LobbyScene_PvPControl : MonoBehaviour
{
    public GameObject m_pPvPPanel;
    public GameObject m_pPvPRewardPanel;
    public GameObject m_pPvPReplayPanel;

    LobbyScene_Controller GetLobbyScene()
    {
        return GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
    }

    public void OpenPvPPanel()
    {
        GetLobbyScene().m_pBlackBG.SetActive(true);
        m_pPvPPanel.SetActive(true);
        PlayerManager player = PlayerManager.GetInst();
        m_pPvPPanel.transform.Find("Record").GetComponent<UILabel>().text = player.m_iPvPWin + " / " + player.m_iPvPLose;
        m_pPvPPanel.transform.Find("BattlePoint").GetComponent<UILabel>().text = player.m_iPvPBP.ToString();
        m_pPvPPanel.transform.Find("MatchAlarm").gameObject.SetActive(player.m_isPvPMatchAlram);
    }

    public void ClosePvPPanel()
    {
        GetLobbyScene().m_pBlackBG.SetActive(false);
        m_pPvPPanel.SetActive(false);
    }

    // A citizen inside picked as a striker of the next battle, or put back when already picked.
    public void SelectStrikerBtn(int characterSrl)
    {
        CharacterManager.CharacterOwn character = PlayerManager.GetInst().GetCharacter(characterSrl);
        List<CharacterManager.CharacterOwn> strikers = GetLobbyScene().m_pSelectCharacterList;
        if (!strikers.Remove(character))
        {
            strikers.Add(character);
        }
    }

    public void MatchBtn()
    {
        GetLobbyScene().m_pLobbyWebRequest.PvPMatching();
    }

    // The previous season's result; closing it goes on to the raid panel.
    public void OpenPvPRewardPanel()
    {
        GetLobbyScene().m_pBlackBG.SetActive(true);
        m_pPvPRewardPanel.SetActive(true);
        m_pPvPRewardPanel.transform.Find("Rank").GetComponent<UILabel>().text = PvPManager.GetInst().m_pPrevSeasonRankData.ToString();
    }

    public void ClosePvPRewardPanel()
    {
        m_pPvPRewardPanel.SetActive(false);
        PvPManager.GetInst().m_pPrevSeasonRankData = null;
        OpenPvPPanel();
    }

    /// <summary>
    /// Replays a raid report from the mail: who raided whom and how it ended, from the report's
    /// strikerName, enemy name and isWin.
    /// </summary>
    public void PvPReplayByPostMsg(JsonObjectCollection report)
    {
        GetLobbyScene().m_pBlackBG.SetActive(true);
        m_pPvPReplayPanel.SetActive(true);
        bool isWin = bool.Parse(report["isWin"].GetValue().ToString());
        string striker = report["strikerName"] != null ? report["strikerName"].GetValue().ToString() : string.Empty;
        m_pPvPReplayPanel.transform.Find("Striker").GetComponent<UILabel>().text = striker;
        m_pPvPReplayPanel.transform.Find("Result").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText(isWin ? "PVP_REPLAY_WIN" : "PVP_REPLAY_LOSE");
    }

    public void ClosePvPReplayPanel()
    {
        GetLobbyScene().m_pBlackBG.SetActive(false);
        m_pPvPReplayPanel.SetActive(false);
    }
}
