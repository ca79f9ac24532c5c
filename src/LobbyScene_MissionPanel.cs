/*
 * Rebuilds the mission list from PlayerManager's mission list each time it opens, one
 * LobbyScene_MissionContent row per mission, and shows the guide step and the mission clear count
 * next to it.
 */
using UnityEngine;

/// <summary>
/// The player's missions, one row each, with the guide mission step on top.
/// </summary>
public class LobbyScene_MissionPanel : MonoBehaviour
{
    public GameObject m_pMissionGrid;
    public GameObject m_pMissionContent;

    // isRefresh: redrawn after a change or completion, where the list was scrolled to.
    public void OpenPanel(bool isRefresh)
    {
        gameObject.SetActive(true);
        // Goes from the last child down because each DestroyImmediate removes a child at once and
        // shifts the later indices; removing them immediately keeps the old rows out of the
        // Reposition below.
        for (int i = m_pMissionGrid.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(m_pMissionGrid.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < PlayerManager.GetInst().m_pMissionList.Count; i++)
        {
            GameObject row = NGUITools.AddChild(m_pMissionGrid, m_pMissionContent);
            row.GetComponent<LobbyScene_MissionContent>().Init(PlayerManager.GetInst().m_pMissionList[i]);
        }
        m_pMissionGrid.GetComponent<UIGrid>().Reposition();
        if (!isRefresh)
        {
            // SetDragAmount(0, 0) puts the view back at its top-left.
            m_pMissionGrid.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0f, 0f, false);
        }
        transform.Find("Empty").gameObject.SetActive(PlayerManager.GetInst().m_pMissionList.Count == 0);
        transform.Find("GuideStep").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("GUIDE_STEP_" + PlayerManager.GetInst().m_iGuideStep);
        transform.Find("ClearCount").GetComponent<UILabel>().text = PlayerManager.GetInst().m_iMissionClearCnt.ToString();
    }

    public void ClosePanel()
    {
        GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>().m_pBlackBG.SetActive(false);
        gameObject.SetActive(false);
    }
}
