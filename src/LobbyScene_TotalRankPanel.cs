using UnityEngine;

public class LobbyScene_TotalRankPanel : MonoBehaviour {

    public UIGrid m_pTopRankGrid;
    public UIGrid m_pMyRankGrid;
    public GameObject m_pRankInfoContent;

    [HideInInspector]
    public string m_strLeaderBoardId = null;
	public void OpenPanel(string leaderBoardId)
    {
        gameObject.SetActive(true);
        m_strLeaderBoardId = leaderBoardId;        
        
        if (transform.Find("FilterTypeListPanel").gameObject.activeSelf)
            transform.Find("FilterTypeListPanel").gameObject.SetActive(false);

        for (int i = m_pTopRankGrid.transform.childCount, j = 0; j < i; ++j)
        {
            Transform tr = m_pTopRankGrid.transform.GetChild(0);
            DestroyImmediate(tr.gameObject);
        }

        // TopRank
        bool isGray = true;
        for (int i = 0, size = PlayerManager.GetInst().m_lTopRankList.Count; i < size; i++)
        {
            GameObject tmpObj = NGUITools.AddChild(m_pTopRankGrid.gameObject, m_pRankInfoContent);
            tmpObj.transform.FindChild("Rank").GetComponent<UILabel>().text = PlayerManager.GetInst().m_lTopRankList[i].m_iRank.ToString();
            tmpObj.transform.FindChild("Name").GetComponent<UILabel>().text = SocialManager.GetInst().GetUserNameByChannelId(PlayerManager.GetInst().m_lTopRankList[i].m_strName);
            tmpObj.transform.FindChild("Value").GetComponent<UILabel>().text = PlayerManager.GetInst().m_lTopRankList[i].m_iValue.ToString();
            if (PlayerManager.GetInst().m_lTopRankList[i].m_iRank == 1)
                tmpObj.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "lobby_2_rankinfo_bg_gold";
            else if (PlayerManager.GetInst().m_lTopRankList[i].m_iRank == 2)
                tmpObj.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "lobby_2_rankinfo_bg_silver";
            else if (PlayerManager.GetInst().m_lTopRankList[i].m_iRank == 3)
                tmpObj.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "lobby_2_rankinfo_bg_bronze";
            else
            {
                if (isGray)
                    tmpObj.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "lobby_2_rankinfo_bg_1";
                else
                    tmpObj.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "lobby_2_rankinfo_bg_2";
                isGray = !isGray;
            }
        }
        m_pTopRankGrid.Reposition();
        m_pTopRankGrid.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0f, 0f, false);


        // 자신의 위치에 해당하는 랭킹
        for (int i = m_pMyRankGrid.transform.childCount, j = 0; j < i; ++j)
        {
            Transform tr = m_pMyRankGrid.transform.GetChild(0);
            DestroyImmediate(tr.gameObject);
        }

        if (SocialManager.GetInst().m_iMyLeaderBoardRank != 0)
        {
            transform.Find("NoneMyRankBack").gameObject.SetActive(false);
            isGray = true;
            for (int i = 0, size = PlayerManager.GetInst().m_lMyRankList.Count; i < size; i++)
            {
                GameObject tmpObj = NGUITools.AddChild(m_pMyRankGrid.gameObject, m_pRankInfoContent);
                tmpObj.transform.FindChild("Rank").GetComponent<UILabel>().text = PlayerManager.GetInst().m_lMyRankList[i].m_iRank.ToString();
                tmpObj.transform.FindChild("Name").GetComponent<UILabel>().text = SocialManager.GetInst().GetUserNameByChannelId(PlayerManager.GetInst().m_lMyRankList[i].m_strName);
                tmpObj.transform.FindChild("Value").GetComponent<UILabel>().text = PlayerManager.GetInst().m_lMyRankList[i].m_iValue.ToString();
                tmpObj.GetComponent<BoxCollider>().enabled = false;
                if (PlayerManager.GetInst().m_lMyRankList[i].m_strName.Equals(PlayerManager.GetInst().ChannelId))
                    tmpObj.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "lobby_2_rankinfo_bg_blue";
                else if(PlayerManager.GetInst().m_lMyRankList[i].m_iRank == 1)
                    tmpObj.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "lobby_2_rankinfo_bg_gold";
                else if(PlayerManager.GetInst().m_lMyRankList[i].m_iRank == 2)
                    tmpObj.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "lobby_2_rankinfo_bg_silver";
                else if(PlayerManager.GetInst().m_lMyRankList[i].m_iRank == 3)
                    tmpObj.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "lobby_2_rankinfo_bg_bronze";
                else
                {
                    if (isGray)
                        tmpObj.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "lobby_2_rankinfo_bg_1";
                    else
                        tmpObj.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "lobby_2_rankinfo_bg_2";
                    isGray = !isGray;
                }
            }
        }
        else
        {
            transform.Find("NoneMyRankBack").gameObject.SetActive(true);
        }
        m_pMyRankGrid.Reposition();
    }

    public void SelectRankTypeBtn()
    {
        if (transform.Find("FilterTypeListPanel").gameObject.activeSelf)
            transform.Find("FilterTypeListPanel").gameObject.SetActive(false);
        else
            transform.Find("FilterTypeListPanel").gameObject.SetActive(true);
    }
    
    public void LeaderBoarBtn()
    {
#if UNITY_ANDROID
        ((SocialManagerAndroid)SocialManager.GetInst()).ShowLeaderboard(m_strLeaderBoardId);
#elif UNITY_IOS
        ((SocialManageriOS)SocialManager.GetInst()).ShowLeaderboard(m_strLeaderBoardId);
#endif
    }

	public void ClosePanel()
    {
        LobbyScene_Controller m_pLobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        m_pLobbyScene.m_pBlackBG.SetActive(false);
        gameObject.SetActive(false);
    }
}
