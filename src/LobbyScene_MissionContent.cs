using UnityEngine;

/// <summary>
/// A mission row: its text, its progress and, once reached, the completed mark over its reward.
/// </summary>
public class LobbyScene_MissionContent : MonoBehaviour
{
    public MissionManager.MissionData m_pMissionData;

    public void Init(MissionManager.MissionData missionData)
    {
        m_pMissionData = missionData;
        transform.Find("Title").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("MISSION_" + missionData.m_iId);
        transform.Find("Progress").GetComponent<UILabel>().text = Mathf.Min(missionData.m_iNowCount, missionData.m_iNeedCount) + "/" + missionData.m_iNeedCount;
        transform.Find("Reward/Complete").gameObject.SetActive(missionData.IsComplete());
    }
}
