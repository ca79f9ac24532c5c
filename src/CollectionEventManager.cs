/*
 * Holds the collection event list for the whole session. The Instance getter creates a GameObject
 * on first use, and Awake keeps it across scene loads. ParseEvent appends events from the server
 * array with counts set to zero, so Init should clear the list before a reload, and
 * ParseEventCount_Json should follow to fill in each event's claim count by srl.
 * ParseCollectionReward records a granted claim and deducts the spent items from the inventory.
 * isEndAllEvent reports whether no event can still be claimed.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionEventManager : MonoBehaviour
{
	#region Singleton
	private static CollectionEventManager m_Instance = null;
	public static CollectionEventManager Instance
	{
		get
		{
			if(m_Instance == null)
			{
				m_Instance = new GameObject("CollectionEventManager").AddComponent<CollectionEventManager>();
			}
			return m_Instance;
		}
	}
	#endregion
	public int timer;

	#region ApplicationOut
	public static bool isQuitting;
	void OnApplicationQuit ()
	{
		isQuitting = true;
	}
	#endregion

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	[SerializeField]
	private List<EventItem> list_EventItem = new List<EventItem>();
	public void Init()
	{
		SubUtill.ShowLog("CollectionEventManager 활성화");

		list_EventItem.Clear();
	}

	[System.Serializable]
	public class EventItem
	{
		public string title;
		public int srl;

		public int startTime;
		public int endTime;

		public int currentCount;
		public int maxCount;

		public int rewardType;
		public int rewardRefID;
		public int rewardRef;

		public List<NeedItem> li_NeedItem = new List<NeedItem>();
	}

	[System.Serializable]
	public class NeedItem
	{
		public int id;
		public int count;
	}

	public List<EventItem> GetEventList()
	{
		return list_EventItem;
	}

	public void ParseEvent(ChemiJson.JsonArrayCollection data)
	{
		for (int i = 0; i < data.Count; i++)
		{
			var jsonObj = (ChemiJson.JsonObjectCollection)data[i];

			var tItem = new EventItem();
			// Every numeric field goes through int.Parse on the value's text, so a non-numeric
			// value throws and stops the loop; events already appended stay in the list.
			tItem.srl = int.Parse(jsonObj["eventSrl"].GetValue().ToString());
			tItem.title = jsonObj["eventTitle"].GetValue().ToString();
			tItem.startTime = int.Parse(jsonObj["eventStart"].GetValue().ToString());
			tItem.endTime = int.Parse(jsonObj["eventEnd"].GetValue().ToString());
            tItem.maxCount = int.Parse(jsonObj["eventCounter"].GetValue().ToString());

			var tJsonObj = (ChemiJson.JsonObjectCollection)jsonObj["eventReward"];
			tItem.rewardType = int.Parse(tJsonObj["type"].GetValue().ToString());
			tItem.rewardRefID = int.Parse(tJsonObj["refId"].GetValue().ToString());
			tItem.rewardRef = int.Parse(tJsonObj["ref"].GetValue().ToString());

            NeedItem tNeedItem;
			ChemiJson.JsonArrayCollection tJsonArr = (ChemiJson.JsonArrayCollection) jsonObj["eventItem"];
			for (int k = 0; k < tJsonArr.Count; k++)
			{
				tJsonObj = (ChemiJson.JsonObjectCollection) tJsonArr[k];

				tNeedItem = new NeedItem();
				tNeedItem.id = int.Parse(tJsonObj["id"].GetValue().ToString());
				tNeedItem.count = int.Parse(tJsonObj["cnt"].GetValue().ToString());

				tItem.li_NeedItem.Add(tNeedItem);
			}

			tItem.currentCount = 0;

            list_EventItem.Add(tItem);
		}
	}

	public void ParseEventCount_Json(ChemiJson.JsonArrayCollection data)
	{
		for (int i = 0; i < data.Count; i++)
		{
			var jsonObj = (ChemiJson.JsonObjectCollection)data[i];

			int tSrl = int.Parse(jsonObj["eventSrl"].GetValue().ToString());
			int tCnt = int.Parse(jsonObj["eventCounter"].GetValue().ToString());

			// Counts for srls that are not in the list are ignored.
			var tEvent = list_EventItem.Find(r => r.srl == tSrl);
			if (tEvent != null)
			{
				tEvent.currentCount = tCnt;
			}
		}
	}

	public void ParseCollectionReward(int _srl, int _count)
	{
		var tEvent = list_EventItem.Find(r => r.srl == _srl);
		if (tEvent != null)
		{
			tEvent.currentCount = _count;

			for (int i = 0; i < tEvent.li_NeedItem.Count; i++)
			{
				// Only the first inventory entry with a matching id is reduced, and the break also
				// ends the loop right after RemoveAt, so the shifted list is not walked further.
				// Example: holding 5 of an item and needing 5 leaves 0, so the entry is removed.
				for (int j = 0; j < InventoryManager.GetInst().m_lItemInventory.Count; j++)
				{
					if (InventoryManager.GetInst().m_lItemInventory[j].m_iId == tEvent.li_NeedItem[i].id)
					{
						InventoryManager.GetInst().m_lItemInventory[j].m_iCount -= tEvent.li_NeedItem[i].count;

						if (InventoryManager.GetInst().m_lItemInventory[j].m_iCount <= 0)
						{
							InventoryManager.GetInst().m_lItemInventory.RemoveAt(j);
						}

						break;
					}
				}
			}
		}
		else
		{
			Debug.LogError("Error : Srl bug");
		}
	}

	public bool isEndAllEvent()
	{
		int tEndTime = 0;
		int tCheck = 0;

		for (int i = 0; i < list_EventItem.Count; i++)
		{
			tEndTime = list_EventItem[i].endTime - SubUtill.GetServerTime();

			// A maxCount of 0 means no cap, so such an event ends only by time.
			bool tCntOut = list_EventItem[i].currentCount >= list_EventItem[i].maxCount
				&& list_EventItem[i].maxCount != 0;

			if (tEndTime <= 0 || tCntOut)
			{
				tCheck ++;
			}
		}

		// True when each event is past its end or capped. An empty list also returns true, since
		// both counts are 0. Example: endTime 1000 at server time 1200 gives -200, which counts as
		// ended.
		if (tCheck == list_EventItem.Count) return true;

		return false;
	}
}
