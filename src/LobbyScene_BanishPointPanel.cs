/*
 * The panel is opened with the state of the list it came from. It shows the points just gained,
 * and tweens the total label from the old total up to the current one over half a second. Closing
 * kills the tween and hides the black backdrop; for the two citizen list states only, it also
 * reopens that list.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Shown after a banish: the banish points gained and the total, counted up, and the gacha the
/// points pay for. Closing returns to the list the banish was made from.
/// </summary>
public class LobbyScene_BanishPointPanel : MonoBehaviour
{
    public enum PanelState
    {
        InsideCitizenList,
        Menu,
        ChangeCitizenInfo,
        waitCitizenList,
    }

    LobbyScene_Controller m_pLobbyScene;
    PanelState m_ePanelState = PanelState.Menu;
    Tween m_pCountTween = null;

    public void OpenPanel(PanelState state)
    {
        m_pLobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        m_ePanelState = state;
        gameObject.SetActive(true);

        int nowPoint = PlayerManager.GetInst().GetBanishPoint();
        int plusPoint = PlayerManager.GetInst().m_iPlusBanishPoint;
        transform.Find("PlusPoint").GetComponent<UILabel>().text = "+" + plusPoint;

        UILabel pointLabel = transform.Find("Point").GetComponent<UILabel>();
        // A tween left from an earlier open is killed first, so two tweens never write the same
        // label.
        if (m_pCountTween != null)
        {
            m_pCountTween.Kill();
        }
        // The count starts at the total before the gain: with 120 now and 20 gained, the label
        // runs from 100 to 120, rounded each frame.
        float point = nowPoint - plusPoint;
        pointLabel.text = ((int)point).ToString();
        m_pCountTween = DOTween.To(() => point, x =>
        {
            point = x;
            pointLabel.text = Mathf.RoundToInt(point).ToString();
        }, nowPoint, 0.5f).SetEase(Ease.Linear);
        m_pLobbyScene.SetGoodsUI();
    }

    public void GachaBtn()
    {
        m_pLobbyScene.m_pLobbyWebRequest.BanishPointGacha();
    }

    /// <summary>
    /// Closes without going back to the earlier list.
    /// </summary>
    public void OnlyClosePanel()
    {
        if (m_pCountTween != null)
        {
            m_pCountTween.Kill();
            m_pCountTween = null;
        }
        GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>().m_pBlackBG.SetActive(false);
        gameObject.SetActive(false);
    }

    public void ClosePanel()
    {
        OnlyClosePanel();
        // Menu and ChangeCitizenInfo reopen nothing here.
        if (m_ePanelState == PanelState.InsideCitizenList)
        {
            m_pLobbyScene.OpenCitizenListPanel(LobbyScene_CitizenListPanel.PanelState.Inside);
        }
        else if (m_ePanelState == PanelState.waitCitizenList)
        {
            m_pLobbyScene.OpenCitizenListPanel(LobbyScene_CitizenListPanel.PanelState.Wait);
        }
    }
}
