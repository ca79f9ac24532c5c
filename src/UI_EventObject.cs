/*
 * Shows a UI element only while one of its listed bonus events is active, and for some event types
 * writes that event's value into a label or text mesh. Awake runs Init, which registers with
 * BonusEventManager and calls SetActive to pick the first active event in list_EventType order.
 * OnDestroy unregisters unless the manager is quitting.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_EventObject : MonoBehaviour
{
    public TextMesh meshText;
    public UILabel lbText;
    public List<BonusEventType> list_EventType = new List<BonusEventType>();

    void Awake()
    {
        Init();
    }
    
    public virtual void Init()
    {
        BonusEventManager.Instance.AddEventObject(this);

        BonusEventManager.EventItem item = SetActive();

        if (item == null)
            return;

        switch (item.eventType)
        {
            case BonusEventType.EXPLORE_EXP:
            case BonusEventType.EXPLORE_GOLD:
                if (lbText != null)
                {
                    // An InGameUI preference of 1, the default when unset, puts the multiplier
                    // first: a value of 1.5 shows "x 1.5", otherwise "1.5 x". The #.## format
                    // drops trailing zeros, so 2 shows as "2".
                    if (PlayerPrefs.GetInt("InGameUI", 1) == 1)
                    {
                        lbText.text = string.Format("x {0:#.##}", item.value);
                    }
                    else
                    {
                        lbText.text = string.Format("{0:#.##} x", item.value);
                    }
                }
                break;

            case BonusEventType.PRODUCTION_COIN:
                if (meshText != null)
                {
                    meshText.text = LanguageManager.GetInst().GetText("BONUS_EVENT_PRODUCTION", string.Format("{0:#.##}", item.value));
                }
                break;

            case BonusEventType.FUEL_NORMAL:
                break;
            case BonusEventType.FUEL_RARE:
                break;
            case BonusEventType.FUEL_UNIQUE:
                break;
            default:
                break;
        }
    }

    public BonusEventManager.EventItem SetActive()
    {
        BonusEventManager.EventItem item = null;

        int cnt;
        for (cnt = 0; cnt < list_EventType.Count; cnt++)
        {
            item = BonusEventManager.Instance.FindEventItem(list_EventType[cnt]);

            if (item != null)
            {
                break;
            }
        }

        // The object is hidden when no listed event is active, and Init then returns early.
        gameObject.SetActive(item != null);

        return item;
    }

    void OnDestroy()
    {
        if (BonusEventManager.isQuitting == false)
        {
            BonusEventManager.Instance.RemoveEventObject(this);
        }
    }
}
