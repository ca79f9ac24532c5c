/*
 * Lists every collection reward theme as a row and refreshes the rows each time the panel is
 * shown. Awake creates one row per theme the manager holds at that moment, and Refersh feeds theme
 * i to row i. The theme count must therefore be the same at both times.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CollectionRewardPanel : MonoBehaviour
{
    private LobbyScene_Controller lobbyScene; // LobbyScene의 Controller

    private UITable tb_Content;
    private GameObject go_Content;

    private List<CollectionRewardContent> li_Content = new List<CollectionRewardContent>();

    private void Awake()
    {
        lobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();

        tb_Content = transform.Find("Scroll View/Table").GetComponent<UITable>();

        go_Content = Resources.Load<GameObject>("Obj/CollectionReward/CollectionRewardContent");

        for(int i = 0; i < CollectionRewardManager.Instance.list_ThemaData.Count; ++i)
        {
            var item = Instantiate(go_Content, tb_Content.transform).GetComponent<CollectionRewardContent>();
            li_Content.Add(item);
        }
    }

    public void Refersh()
    {
        for (int i = 0; i < CollectionRewardManager.Instance.list_ThemaData.Count; ++i)
        {
            li_Content[i].Refresh(CollectionRewardManager.Instance.list_ThemaData[i]);
        }

        // Table layout waits one frame, until every row has set its background height and grid.
        // Starting the coroutine needs the panel to be active, and Show ensures this by activating
        // the panel before it refreshes.
        StartCoroutine(RefreshNextFrame());
    }

    private IEnumerator RefreshNextFrame()
    {
        yield return null;

        tb_Content.Reposition();
    }

    /// <summary>
    /// 판넬 보이기
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        lobbyScene.m_pBlackBG.SetActive(true);
        Refersh();
    }

    /// <summary>
    /// 판넬 숨기기
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
        lobbyScene.m_pBlackBG.SetActive(false);
    }

    // --------------------------------------------------------------------------------
    // OnClick Events
    // --------------------------------------------------------------------------------
    public void OnClick_Close()
    {
        Hide();
    }
}
