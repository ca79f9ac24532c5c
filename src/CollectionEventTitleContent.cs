/*
 * Header row for one event title: it shows the translated name and counts down to its end time
 * once per second. When the server time reaches the end time, it asks the owning panel to refresh,
 * which hides expired rows and their headers.
 */
using UnityEngine;

public class CollectionEventTitleContent : MonoBehaviour
{
    private CollectionEventPanel parent;
    private UILabel lb_Title;
    private UILabel lb_RemainTimeValue;

    public string title;
    public int endTime;

    private void Awake()
    {
        lb_Title = transform.Find("Label_Title").GetComponent<UILabel>();
        lb_RemainTimeValue = transform.Find("Label_RemainTimeValue").GetComponent<UILabel>();

        InvokeRepeating("UpdateTimer", 0f, 1f);
    }

    public void Init(CollectionEventPanel _parent, string _title, int _endTime)
    {
        parent = _parent;
        title = _title;
        endTime = _endTime;

        lb_Title.text = LanguageManager.GetInst().GetText(title);
    }

    private void UpdateTimer()
    {
        if(endTime > SubUtill.GetServerTime())
        {
            lb_RemainTimeValue.text = SubUtill.GetStringTimeBySecond(endTime - SubUtill.GetServerTime());
        }
        else
        {
            parent.Refersh();
        }
    }
}
