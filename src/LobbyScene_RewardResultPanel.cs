/*
 * Shows the rewards of the last reward answer as rows in a grid, with a bouncing box for every box
 * type but Default, and plays the reward sound. The PanelState given to OpenPanel picks the title
 * text and, on close, which lobby panel opens again; the BoxType picks the box sprite.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// The rewards just received (RewardManager's list of the last reward answer), one row each,
/// under the box they came in. Closing returns to where the rewards were taken.
/// </summary>
public class LobbyScene_RewardResultPanel : MonoBehaviour
{
    /// <summary>
    /// Its names in lower case make the box sprite, e.g. Rare gives lobby_box_rare; Default shows
    /// no box.
    /// </summary>
    public enum BoxType
    {
        Starter1,
        Starter2,
        Normal,
        Rare,
        Uniq,
        Gold,
        Ruby,
        Default,
        AdBox,
    }

    /// <summary>
    /// Its names in upper case make the title key; only Storage, ExploreReturnBox,
    /// GuideMissionReward, CollectionEvent and CollectionCharacter reopen a panel on close.
    /// </summary>
    public enum PanelState
    {
        PlayMarket,
        Storage,
        LobbyRandomAdBox,
        ExploreReturnBox,
        StaterLeadPopUp,
        LobbyMarket,
        BanishPointGacha,
        ChallengeReward,
        GuideMissionReward,
        CollectionEvent,
        CollectionCharacter,
    }

    public UIGrid m_pRewardGrid;
    public GameObject m_pRewardContent;
    public UIAtlas m_pItemAtlas;
    public UIAtlas m_pInvenAtlas;
    public UIAtlas m_pLobbyAtlas;

    PanelState m_ePanelState = PanelState.Storage;
    /// <summary>
    /// The running box bounce, kept so that a new open can stop it first.
    /// </summary>
    Sequence m_pBoxSeq = null;

    public void OpenPanel(PanelState state, BoxType boxType)
    {
        m_ePanelState = state;
        gameObject.SetActive(true);
        // E.g. GuideMissionReward looks up REWARD_RESULT_GUIDEMISSIONREWARD.
        transform.Find("Title").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("REWARD_RESULT_" + state.ToString().ToUpper());

        // Removed from the end and at once, so the indices stay valid and Reposition sees only the
        // new rows.
        for (int i = m_pRewardGrid.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(m_pRewardGrid.transform.GetChild(i).gameObject);
        }
        List<RewardManager.RewardData> rewardList = RewardManager.GetInst().m_lGetRewardList;
        for (int i = 0; i < rewardList.Count; i++)
        {
            int amount;
            // The amount is read from the reward's reference string, and one that does not parse
            // gives 0: "150" gives 150, "abc" gives 0.
            int.TryParse(rewardList[i].m_strRef, out amount);
            GameObject row = NGUITools.AddChild(m_pRewardGrid.gameObject, m_pRewardContent);
            Transform itemImg = row.transform.Find("ItemImg");
            PublicFunction.IconSetting((int)rewardList[i].m_eType, rewardList[i].m_iRefId, amount, itemImg.GetComponent<UISprite>(), itemImg.Find("Img").GetComponent<UISprite>(), itemImg.Find("Count").GetComponent<UILabel>(), m_pItemAtlas, m_pInvenAtlas, m_pLobbyAtlas);
            row.transform.Find("ItemDesc").GetComponent<UILabel>().text = PublicFunction.GetItemDesc((int)rewardList[i].m_eType, rewardList[i].m_iRefId, amount);
        }
        m_pRewardGrid.Reposition();

        // The box the rewards came in shakes open; the default rewards have no box.
        Transform box = transform.Find("Box");
        box.gameObject.SetActive(boxType != BoxType.Default);
        if (boxType != BoxType.Default)
        {
            box.GetComponent<UISprite>().spriteName = "lobby_box_" + boxType.ToString().ToLower();
            // Killing the old sequence and resetting the position keeps a reopen during a bounce
            // from starting the box part way up.
            if (m_pBoxSeq != null)
            {
                m_pBoxSeq.Kill();
            }
            box.localPosition = new Vector3(0f, 0f, 0f);
            m_pBoxSeq = DOTween.Sequence();
            // Two hops of 20 up and back down, 0.1 s per step, 0.4 s in all.
            m_pBoxSeq.Append(box.DOLocalMoveY(20f, 0.1f));
            m_pBoxSeq.Append(box.DOLocalMoveY(0f, 0.1f));
            m_pBoxSeq.Append(box.DOLocalMoveY(20f, 0.1f));
            m_pBoxSeq.Append(box.DOLocalMoveY(0f, 0.1f));
            // Cleared when done, so the next open does not kill a finished sequence.
            m_pBoxSeq.AppendCallback(delegate ()
            {
                m_pBoxSeq = null;
            });
            m_pBoxSeq.Play();
        }
        SoundManager.Instance.PlayShot("uw_snd_reward");
    }

    public void ClosePanel()
    {
        gameObject.SetActive(false);
        LobbyScene_Controller lobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        // With no LobbyScene_Controller on the scene controller object, the panel is only hidden.
        if (lobbyScene == null)
        {
            return;
        }
        lobbyScene.m_pBlackBG.SetActive(false);
        // Other states reopen nothing; the black background is already off.
        switch (m_ePanelState)
        {
            case PanelState.Storage:
                lobbyScene.OpenStorageListPanel();
                break;
            case PanelState.ExploreReturnBox:
                lobbyScene.OpenExploreFindListPanel(false, LobbyScene_ExploreReturnPanel.Type.Normal, lobbyScene.m_pExploreReturnPanel.GetComponent<LobbyScene_ExploreReturnPanel>().GetPanelState());
                break;
            case PanelState.GuideMissionReward:
                lobbyScene.OpenMissionPanel(false);
                break;
            case PanelState.CollectionEvent:
                lobbyScene.collectionEventPanel.Show();
                break;
            case PanelState.CollectionCharacter:
                lobbyScene.collectionRewardPanel.Show();
                break;
        }
    }
}
