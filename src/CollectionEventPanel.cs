/*
 * Builds a scrolling list of collection events grouped under title headers, and shows or hides
 * each entry by time left and progress. Awake creates one header per distinct title and one
 * content row per event, in the order the event manager returns them, so later refreshes can match
 * rows to events by index. Show turns on the panel and the lobby's black background, then
 * refreshes. Title rows also call Refersh when their countdown runs out. Each refresh tells the
 * lobby whether to keep showing its collection event button.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionEventPanel : MonoBehaviour
{
    private LobbyScene_Controller lobbyScene; // LobbyScene의 Controller

    private GameObject go_RemainNull;
    private UITable tb_Content;
    private GameObject go_TitleContent;
    private GameObject go_EventContent;

    private List<CollectionEventTitleContent> li_Title = new List<CollectionEventTitleContent>();
    private List<CollectionEventContent> li_Content = new List<CollectionEventContent>();

    private int remainTime;
    private Dictionary<string, int> activeTitle = new Dictionary<string, int>();

    private void Awake()
    {
        lobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();

        tb_Content = transform.Find("Scroll View/Table").GetComponent<UITable>();
        go_RemainNull = transform.Find("BackGround/RemainNull").gameObject;
        go_TitleContent = Resources.Load<GameObject>("Obj/CollectionEvent/CollectionEventTitle");
        go_EventContent = Resources.Load<GameObject>("Obj/CollectionEvent/CollectionEventContent");

        var list_EventItem = CollectionEventManager.Instance.GetEventList();
        for (int i = 0; i < list_EventItem.Count; ++i)
        {
            // Events that share a title reuse one header, and that header keeps the end time of
            // the first event seen with that title.
            var item = li_Title.Find(r => r.title == list_EventItem[i].title);
            if (item == null)
            {
                item = Instantiate(go_TitleContent, tb_Content.transform).GetComponent<CollectionEventTitleContent>();
                item.Init(this, list_EventItem[i].title, list_EventItem[i].endTime);
                li_Title.Add(item);
            }

            var content = Instantiate(go_EventContent, tb_Content.transform).GetComponent<CollectionEventContent>();
            content.data = list_EventItem[i];   // the title check reads it, also for rows never refreshed
            li_Content.Add(content);
        }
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

    /// <summary>
    /// 정보 새로고침
    /// </summary>
    public void Refersh()
    {
        activeTitle.Clear();

        var list_EventItem = CollectionEventManager.Instance.GetEventList();
        // Row i is taken to belong to event i. That holds only while the manager returns the same
        // list, in the same order, as it did at Awake.
        for(int i = 0; i < list_EventItem.Count; ++i)
        {
            remainTime = list_EventItem[i].endTime - SubUtill.GetServerTime();
            // A maxCount of zero means no cap, so that event is never hidden for its count. For
            // example, current 5 with max 5 hides the row, while max 0 keeps it shown.
            var isMaxCount = list_EventItem[i].currentCount >= list_EventItem[i].maxCount && list_EventItem[i].maxCount != 0;

            if(remainTime <= 0 || isMaxCount)
            {
                li_Content[i].gameObject.SetActive(false);
            }
            else
            {
                li_Content[i].gameObject.SetActive(true);
                li_Content[i].Refresh(list_EventItem[i]);
            }
        }

        // Each header is hidden first, then turned back on at the first active row with its title.
        // A header whose rows are all hidden stays off.
        for (int i = 0; i < li_Title.Count; ++i)
        {
            li_Title[i].gameObject.SetActive(false);

            List<CollectionEventContent> findContent = li_Content.FindAll(r => r.data.title == li_Title[i].title);
            for(int j = 0; j < findContent.Count; ++j)
            {
                if(findContent[j].gameObject.activeSelf)
                {
                    li_Title[i].gameObject.SetActive(true);
                    break;
                }
            }
        }

        // Reposition runs after the visibility changes so the table closes the gaps left by hidden
        // rows and headers.
        tb_Content.Reposition();

        // The empty notice and the lobby button follow the manager's all-ended check, not the rows
        // hidden above.
        var isNullEvent = CollectionEventManager.Instance.isEndAllEvent();

        go_RemainNull.SetActive(isNullEvent);
        lobbyScene.SetActiveCollectionEventButton(!isNullEvent);
    }

    // --------------------------------------------------------------------------------
    // OnClick Events
    // --------------------------------------------------------------------------------
    public void OnClick_Close()
    {
        Hide();
    }
}
