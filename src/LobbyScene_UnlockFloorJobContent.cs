/*
 * Shows one job requirement for unlocking a floor. It counts characters whose data grade is 2 and
 * whose job id equals the condition's m_iRefId. It prints "(count/required)" and sets both icons
 * and the localized job name from that id.
 */
using UnityEngine;

public class LobbyScene_UnlockFloorJobContent : MonoBehaviour
{
    public void Init(RoomManager.FloorUnlockCondition unlockCondition)
    {
        int citizenCount = 0;

        for (int i = 0; i < PlayerManager.GetInst().m_lCharacterList.Count; i++)
        {
            if (PlayerManager.GetInst().m_lCharacterList[i].m_pData.m_iGrade == 2 && unlockCondition.m_iRefId == PlayerManager.GetInst().m_lCharacterList[i].m_pData.m_iJobId)
            {
                citizenCount++;
            }
        }

        //count
        string countString = citizenCount + "/" + unlockCondition.m_iRef;

        transform.Find("Count").GetComponent<UILabel>().text = "(" + countString + ")";
        transform.Find("JobIcon1").GetComponent<UISprite>().spriteName = "lobby_icon_facilities_" + unlockCondition.m_iRefId;
        transform.Find("JobIcon2").GetComponent<UISprite>().spriteName = "lobby_icon_facilities_" + unlockCondition.m_iRefId;

        transform.Find("JobName").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("JOB_" + unlockCondition.m_iRefId);

        // The count and both icons turn green when the requirement is met and red otherwise. For
        // example, 2 matching characters against 3 required shows "(2/3)" in red.
        if (citizenCount >= unlockCondition.m_iRef)
        {
            transform.Find("Count").GetComponent<UILabel>().color = new Color(0, 1, 0);
            transform.Find("JobIcon1").GetComponent<UISprite>().color = new Color(0, 1, 0);
            transform.Find("JobIcon2").GetComponent<UISprite>().color = new Color(0, 1, 0);
        }
        else
        {
            transform.Find("Count").GetComponent<UILabel>().color = new Color(1, 0, 0);
            transform.Find("JobIcon1").GetComponent<UISprite>().color = new Color(1, 0, 0);
            transform.Find("JobIcon2").GetComponent<UISprite>().color = new Color(1, 0, 0);
        }
    }
}
