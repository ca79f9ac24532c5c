using UnityEngine;
using System.Collections.Generic;
using ChemiJson;

/// <summary>
/// The citizens auto-exploring one theme, each with the time left of its current leg. Every
/// second the times count down; when one runs out the panel asks the server for the new state and
/// holds its countdown until the answer comes.
/// </summary>
public class LobbyScene_AutoExploreInfoPanel : MonoBehaviour
{
    public enum PanelState
    {
        List,       // opened from the list of auto-explorations
        Explore,    // opened from the map selection, right after a start
    }

    LobbyScene_Controller m_pLobbyScene;
    PanelState m_ePanelState = PanelState.List;
    int m_iThemaId = 0;
    bool m_isSecondUpdateLock = false;
    float m_fSecondTimer = 0f;
    Dictionary<int, int> m_dCheckedEndTs = new Dictionary<int, int>();   // srl -> leg end already asked about

    public void OpenPanel(PanelState state, int themaId)
    {
        m_pLobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        m_ePanelState = state;
        m_iThemaId = themaId;
        m_isSecondUpdateLock = false;
        gameObject.SetActive(true);
        transform.Find("Title").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("MAP_THEMA_NAME_" + themaId);
        CharacterStateUpdate();
    }

    List<MapManager.AutoExploreInfo> GetThemaInfos()
    {
        List<MapManager.AutoExploreInfo> infos = new List<MapManager.AutoExploreInfo>();
        List<MapManager.AutoExploreInfo> autoExploreList = MapManager.GetInst().m_lAutoExploreInfoList;
        for (int i = 0; i < autoExploreList.Count; i++)
        {
            if (autoExploreList[i].m_iThemaId == m_iThemaId)
            {
                infos.Add(autoExploreList[i]);
            }
        }
        return infos;
    }

    // Redraws each explorer of the theme with the time left of its leg.
    public void CharacterStateUpdate()
    {
        List<MapManager.AutoExploreInfo> infos = GetThemaInfos();
        System.Text.StringBuilder list = new System.Text.StringBuilder();
        int now = SubUtill.GetServerTime();
        for (int i = 0; i < infos.Count; i++)
        {
            if (i != 0)
            {
                list.AppendLine();
            }
            CharacterManager.CharacterOwn character = PlayerManager.GetInst().GetCharacter(infos[i].m_iCharacterSrl);
            string name = character != null ? character.m_pData.m_strName : infos[i].m_iCharacterSrl.ToString();
            int remainTime = infos[i].m_iEndTs - now;
            list.Append(name + " : " + (remainTime > 0 ? SubUtill.GetStringTimeBySecond(remainTime) : LanguageManager.GetInst().GetText("AUTO_EXPLORE_ARRIVE")));
        }
        transform.Find("List").GetComponent<UILabel>().text = list.ToString();
        transform.Find("Empty").gameObject.SetActive(infos.Count == 0);
    }

    // Locked while a check request is on its way, so it is not sent again each second.
    public void SetSecondUpdateLock(bool isLock)
    {
        m_isSecondUpdateLock = isLock;
    }

    void Update()
    {
        m_fSecondTimer += Time.deltaTime;
        if (m_fSecondTimer < 1f)
        {
            return;
        }
        m_fSecondTimer = 0f;
        if (m_isSecondUpdateLock)
        {
            return;
        }

        CharacterStateUpdate();

        List<MapManager.AutoExploreInfo> ended = new List<MapManager.AutoExploreInfo>();
        List<MapManager.AutoExploreInfo> infos = GetThemaInfos();
        int now = SubUtill.GetServerTime();
        for (int i = 0; i < infos.Count; i++)
        {
            int checkedEndTs;
            if (m_dCheckedEndTs.TryGetValue(infos[i].m_iCharacterSrl, out checkedEndTs) && checkedEndTs == infos[i].m_iEndTs)
            {
                continue;
            }
            if (infos[i].m_iEndTs != 0 && infos[i].m_iEndTs <= now)
            {
                ended.Add(infos[i]);
                m_dCheckedEndTs[infos[i].m_iCharacterSrl] = infos[i].m_iEndTs;
            }
        }
        if (ended.Count != 0)
        {
            SetSecondUpdateLock(true);
            m_pLobbyScene.m_pLobbyWebRequest.AutoExploreUpdate(ended, 3);
        }
    }

    public void ReturnBtn(int characterSrl)
    {
        SetSecondUpdateLock(true);
        m_pLobbyScene.m_pLobbyWebRequest.AutoExploreReturnStart(characterSrl, m_iThemaId);
    }

    public void EndBtn(int characterSrl)
    {
        m_pLobbyScene.m_pLobbyWebRequest.AutoExploreReturnEnd(characterSrl, m_iThemaId);
    }

    public void ReExploreBtn(int characterSrl)
    {
        SetSecondUpdateLock(true);
        m_pLobbyScene.m_pLobbyWebRequest.AutoExploreReExplore(characterSrl, m_iThemaId);
    }

    // The ad's reward is the revival; AdManager reads the explorer and its theme from the data.
    public void RevivalAdBtn(int characterSrl)
    {
        SetSecondUpdateLock(true);
        JsonObjectCollection data = new JsonObjectCollection();
        data.Add(new JsonNumericValue("characterSrl", characterSrl));
        data.Add(new JsonNumericValue("themaId", m_iThemaId));
        AdManager.Instance.PlayAd(AdManager.State.AdAutoExploreRevival, data);
    }

    public void FastReturnBtn(int characterSrl)
    {
        m_pLobbyScene.m_pLobbyWebRequest.AutoExploreFastReturnEnd(characterSrl, m_iThemaId);
    }

    public void GiveUpBtn(int characterSrl)
    {
        m_pLobbyScene.m_pLobbyWebRequest.AutoExploreGiveUp(characterSrl, m_iThemaId);
    }

    public void ClosePanel()
    {
        GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>().m_pBlackBG.SetActive(false);
        gameObject.SetActive(false);
        if (m_ePanelState == PanelState.List)
        {
            m_pLobbyScene.OpenAutoExploreListPanel();
        }
    }
}
