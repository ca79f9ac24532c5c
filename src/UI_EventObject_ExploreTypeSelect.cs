/*
 * Variant of the event object that lists every active event in list_EventType rather than just the
 * first, one per line. Each line comes from the localized BONUS_EVENT_ key for the type's name,
 * with the event value passed in. Registration and visibility use the same calls as the base Init.
 */
using System.Text;
using UnityEngine;

public class UI_EventObject_ExploreTypeSelect : UI_EventObject
{
    public override void Init()
    {
        BonusEventManager.Instance.AddEventObject(this);

        BonusEventManager.EventItem item = SetActive();

        if (item == null)
            return;


        StringBuilder buf = new StringBuilder();
        string key;
        int cnt = 0;

        for (int i = 0; i < list_EventType.Count; i++)
        {
            item = BonusEventManager.Instance.FindEventItem(list_EventType[i]);

            if (item != null)
            {
                if (cnt != 0)
                {
                    buf.AppendLine();
                }

                key = string.Format("BONUS_EVENT_{0}", list_EventType[i].ToString());

                buf.Append(LanguageManager.GetInst().GetText(key, string.Format("{0:#.##}", item.value)));
                cnt++;
            }
        }

        lbText.text = buf.ToString();
    }
}
