/*
 * Tracks time-limited bonus events from the server and applies their multipliers to reward values.
 * Init clears the event list and starts a once-per-second timer. ParseEvent must run after Init,
 * or the events it adds are cleared. Each tick drops events whose end time is earlier than the
 * server time, then calls SetActive on every registered UI_EventObject. CalcEventApplyValue scales
 * a value by the matching event's multiplier.
 */
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;

public class BonusEventManager : MonoBehaviour
{
    #region EventItem

    [System.Serializable]
    public class EventItem
    {
        public int srl;

        public BonusEventType eventType;

        public float value;

        public long startTime;
        public long endTime;
    }

    #endregion

    public int timer;
    private int currentTime;
    //UI_EventObject 리스트
    [SerializeField] private List<UI_EventObject> list_EventObject = new List<UI_EventObject>();
    [SerializeField] private List<EventItem> list_EventItem = new List<EventItem>();

    private static BonusEventManager m_Instance = null;
    public static BonusEventManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject pObj = new GameObject("MultipleBonusEventManager");
                m_Instance = pObj.AddComponent<BonusEventManager>();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Set to true in OnApplicationQuit and never reset here.
    /// </summary>
    public static bool isQuitting = false;

    #region Unity LifeCycle

    private void OnApplicationQuit()
    {
        isQuitting = true;
    }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    #endregion

    public void Init()
    {
        SubUtill.ShowLog("MultipleBonusEventManager 활성화");

        // Stops any earlier repeating call, so calling Init again does not start a second
        // once-per-second timer.
        this.CancelInvoke();

        list_EventItem.Clear();
        // Invoked by name, so the string must match the method name exactly.
        InvokeRepeating("UpdateEventCheck", 0.0f, 1.0f);
    }

    /// <summary>
    /// Appends without checking for duplicates, so parsing the same array twice lists each event
    /// twice. Missing keys or non-numeric values throw during parsing.
    /// </summary>
    public void ParseEvent(JsonArrayCollection data)
    {
        for(int i = 0; i < data.Count; i++)
        {
            var evt = data[i] as JsonObjectCollection;

            EventItem eventItem = new EventItem();
            eventItem.srl = int.Parse(evt["srl"].GetValue().ToString());
            eventItem.eventType = (BonusEventType)int.Parse(evt["eventType"].GetValue().ToString());
            eventItem.startTime = long.Parse(evt["eventStart"].GetValue().ToString());
            eventItem.endTime = long.Parse(evt["eventEnd"].GetValue().ToString());
            eventItem.value = float.Parse(evt["value"].GetValue().ToString());

            list_EventItem.Add(eventItem);
        }
    }
    
    #region Event Ui Object 관련

    public void AddEventObject(UI_EventObject _object)
    {
        // Registers each UI object at most once, matching by == reference.
        var finded = list_EventObject.Find(r => r == _object);
        //중복체크
        if (finded == null)
            list_EventObject.Add(_object);
    }

    public void RemoveEventObject(UI_EventObject _object)
    {
        var finded = list_EventObject.Find(r => r == _object);
        //중복체크
        if (finded != null)
            list_EventObject.Remove(finded);
    }

    // 1초마다 이벤트 시간 체크, 종료된 이벤트가 있는지 확인하는 함수
    private void UpdateEventCheck()
    {
        timer++;
        currentTime = SubUtill.GetServerTime();
        
        for(int i = 0; i < list_EventItem.Count; i++)
        {
            if(list_EventItem[i].endTime < currentTime)
            {
                SubUtill.ShowLog("이벤트 종료 : " + list_EventItem[i].eventType);
                // RemoveAt shifts later items down one slot, and the decrement makes the loop
                // recheck that same slot.
                list_EventItem.RemoveAt(i);
                i--;
            }
        }

        SetAllActiveEventObject();
    }

    //단순 이벤트 오브젝트 활성, 비활성화 함수
    private void SetAllActiveEventObject()
    {
        for(int i = 0; i < list_EventObject.Count; i++)
        {
            list_EventObject[i].SetActive();
        }
    }

    #endregion

    public BonusEventManager.EventItem FindEventItem(BonusEventType _type)
    {
        // Returns null while the tutorial is enabled, so callers see no event. CalcEventApplyValue
        // does not make this check.
        if(TutorialManager.Instance.isEnable)
        {
            return null;
        }

        return list_EventItem.Find(r => r.eventType == _type);
    }

    public int CalcEventApplyValue(BonusEventType _type, int _origin)
    {
        var finded = list_EventItem.Find(r => r.eventType == _type);
        if (finded != null)
        {
            // Multiplies in decimal and rounds up. For example, with origin 7 and value 1.5, 10.5
            // becomes 11. A result too large for an int throws on the cast.
            _origin = (int)System.Math.Ceiling(_origin * (decimal)finded.value);
        }

        return _origin;
    }

    public int CalcEventApplyValue_Grade(int _grade, int _origin)
    {
        // Grade 2 maps to FUEL_RARE and grade 3 to FUEL_UNIQUE. Every other grade, including 0 or
        // negative values, uses FUEL_NORMAL.
        switch (_grade)
        {
            case 2:
                return CalcEventApplyValue(BonusEventType.FUEL_RARE, _origin);
            case 3:
                 return CalcEventApplyValue(BonusEventType.FUEL_UNIQUE, _origin);
            default:
                return CalcEventApplyValue(BonusEventType.FUEL_NORMAL, _origin);
        }
        
    }
}
