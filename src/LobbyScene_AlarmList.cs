using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The alarm bar of the lobby: one alarm per kind of thing waiting for the player, shown with its
/// count while there is something to count. Each alarm is the child named after its type.
/// </summary>
public class LobbyScene_AlarmList : MonoBehaviour
{
    public enum Type
    {
        Cure,           // mutations waiting outside for the cure floor
        Hospital,       // citizens back from exploring, waiting to report
        Citizen,        // citizens waiting outside to come in
        Create,         // gold ready on the production floors
        CureComplete,   // mutations whose cure is done
        Mission,        // missions done, reward to take
        MapUnlock,      // a map that can be unlocked
        AutoExplore,    // citizens out on auto-exploration
    }

    GameObject GetAlarmObject(Type type)
    {
        return transform.Find(type.ToString()).gameObject;
    }

    void SetAlarm(Type type, int count)
    {
        GameObject alarm = GetAlarmObject(type);
        alarm.SetActive(count > 0);
        alarm.transform.Find("Count").GetComponent<UILabel>().text = count.ToString();
    }

    // The alarm's object while it is shown, else null.
    public GameObject GetAlarm(int type)
    {
        GameObject alarm = GetAlarmObject((Type)type);
        return alarm.activeSelf ? alarm : null;
    }

    int CountWaitCharacter(int grade)
    {
        int count = 0;
        for (int i = 0; i < PlayerManager.GetInst().m_lWaitCharacterList.Count; i++)
        {
            if (PlayerManager.GetInst().m_lWaitCharacterList[i].m_pData.m_iGrade == grade)
            {
                count++;
            }
        }
        return count;
    }

    public void WaitMutationCheck()
    {
        SetAlarm(Type.Cure, CountWaitCharacter(1));
    }

    public void WaitCitizenCheck()
    {
        SetAlarm(Type.Citizen, CountWaitCharacter(2));
    }

    public void ExploreWaitCharacterCheck()
    {
        SetAlarm(Type.Hospital, PlayerManager.GetInst().m_lExploreWaitList.Count);
    }

    public void CompleteCreateCheck()
    {
        LobbyScene_Controller lobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        bool isReady = lobbyScene.HasCreateRoom() && lobbyScene.GetCreateRemainTime() <= 0;
        SetAlarm(Type.Create, isReady ? 1 : 0);
    }

    // Mutations in a cure slot whose cure time has run out.
    public void CompleteCureCheck()
    {
        int count = 0;
        int now = SubUtill.GetServerTime();
        for (int i = 0; i < PlayerManager.GetInst().m_lCharacterList.Count; i++)
        {
            CharacterManager.CharacterOwn character = PlayerManager.GetInst().m_lCharacterList[i];
            if (character.m_pData.m_iGrade == 1 && character.m_iFloorId != 0 && character.m_iProcEndTs != 0 && character.m_iProcEndTs <= now)
            {
                count++;
            }
        }
        SetAlarm(Type.CureComplete, count);
    }

    public void CompleteMissionCheck()
    {
        int count = 0;
        for (int i = 0; i < PlayerManager.GetInst().m_pMissionList.Count; i++)
        {
            if (PlayerManager.GetInst().m_pMissionList[i].IsComplete())
            {
                count++;
            }
        }
        SetAlarm(Type.Mission, count);
    }

    // A locked map right after a cleared one can be unlocked.
    public void NextMapUnlockCheck()
    {
        int count = 0;
        List<MapManager.MapData> mapList = MapManager.GetInst().m_lMapDataList;
        for (int i = 1; i < mapList.Count; i++)
        {
            if (mapList[i].m_isLock && !mapList[i - 1].m_isLock && mapList[i - 1].m_isClear)
            {
                count++;
            }
        }
        SetAlarm(Type.MapUnlock, count);
    }

    public void AutoExploreCheck()
    {
        SetAlarm(Type.AutoExplore, MapManager.GetInst().m_lAutoExploreInfoList.Count);
    }
}
