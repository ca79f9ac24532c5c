/*
 * Reports game milestones and player actions to the Adbrix analytics SDK through a lazily created
 * singleton. Every reporting method sends the same event name to the Android plugin and then to
 * the iOS plugin, one call after the other. The First* methods send one-time "first experience"
 * events whose names are fixed strings. The retention methods also pass the Android call a
 * parameter converted to a string, but the iOS call receives only the event name, so parameters
 * are recorded on Android alone.
 */
using System.Collections.Generic;
using IgaworksUnityAOS;

public class AnalyticsManager
{
    /// <summary>
    /// Shared instance. It is created by GetInst and cleared by Destroy.
    /// </summary>
    private static AnalyticsManager m_pInst;
    public AnalyticsManager()
    {
    }

    /// <summary>
    /// Creates the instance on first call. After Destroy, the next call builds a fresh one.
    /// </summary>
    public static AnalyticsManager GetInst()
    {
        if(m_pInst == null)
            m_pInst = new AnalyticsManager();
        return m_pInst;
    }

    /// <summary>
    /// Only drops the static reference. Callers still holding the old instance can keep using it.
    /// </summary>
    public void Destroy()
    {
        m_pInst = null;
    }

    //커스텀 이벤트.. 이름, 해시 테이블(Json 아님)
    public void CustomEvent(string name, Dictionary<string, object> data)
    {
    }

    //최초 앱 구동에 성공
    public void FirstAppRunSuccess()
    {
        // Both platform plugins are called on every run; nothing here selects one by the current
        // platform.
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("AppRunSuccess");
        AdBrixPluginIOS.FirstTimeExperience("AppRunSuccess");
    }

    //최초 로그인에 성공
    public void FirstLoginSuccess()
    {
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("LoginSuccess");
        AdBrixPluginIOS.FirstTimeExperience("LoginSuccess");
    }

    //최초 원정을 떠남
    public void FirstExploreStart()
    {
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("ExploreStart");
        AdBrixPluginIOS.FirstTimeExperience("ExploreStart");
    }

    //최초 원정에 귀환
    public void FirstExploreArriveEnd()
    {
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("ExploreArriveEnd");
        AdBrixPluginIOS.FirstTimeExperience("ExploreArriveEnd");
    }

    //최초 원정에 사망
    public void FirstExploreDeadEnd()
    {
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("ExploreDeadEnd");
        AdBrixPluginIOS.FirstTimeExperience("ExploreDeadEnd");
    }

    //첫 튜토리얼 종료
    public void FirstTutorialComplete()
    {
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("TutorialComplete");
        AdBrixPluginIOS.FirstTimeExperience("TutorialComplete");
    }

    //최초 시민을 구입
    public void FirstCitizenGet()
    {
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("CitizenGet");
        AdBrixPluginIOS.FirstTimeExperience("CitizenGet");
    }

    //최초 시민이 성벽에 입성
    public void FirstCitizenEntry()
    {
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("CitizenEntry");
        AdBrixPluginIOS.FirstTimeExperience("CitizenEntry");
    }

    //첫 골드 생성
    public void FirstCreateGold()
    {
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("CreateGold");
        AdBrixPluginIOS.FirstTimeExperience("CreateGold");
    }

    //첫 지하 해금
    public void FirstUnlockFloor()
    {
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("UnlcokFloor");
        AdBrixPluginIOS.FirstTimeExperience("UnlcokFloor");
    }

    //첫 레이드 보스 처치
    public void FirstBossKill()
    {
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("BossKill");
        AdBrixPluginIOS.FirstTimeExperience("BossKill");
    }

    #region 유저 액션 로그
    //튜토리얼 종료
    public void TutorialComplete(bool skip)
    {
        // true = 스킵했으니 일반적인 완료가 아님
        // false = 노말하게 완료
        IgaworksUnityPluginAOS.Adbrix.retention("TutorialComplete", skip.ToString());
        // On Android the flag goes through bool.ToString, so it arrives as "True" for a skipped
        // tutorial and "False" for a normal finish. The iOS call carries no flag.
        AdBrixPluginIOS.Retention("TutorialComplete");
    }

    //자원 소모게 한해 사용 가능
    public void CreateGold(int gold)
    {
        // The amount is sent as its decimal text, for example 1500 becomes "1500".
        IgaworksUnityPluginAOS.Adbrix.retention("CreateGold", gold.ToString());
        AdBrixPluginIOS.Retention("CreateGold");
    }

    //미션 달성
    public void MissionComplete(int missionId)
    {
        IgaworksUnityPluginAOS.Adbrix.retention("MissionComplete", missionId.ToString());
        AdBrixPluginIOS.Retention("MissionComplete");
    }

    //탐사 귀환시 파밍된 골드
    public void ExploreEndGetGold(int gold)
    {
        IgaworksUnityPluginAOS.Adbrix.retention("ExploreEndGetGold", gold.ToString());
        AdBrixPluginIOS.Retention("ExploreEndGetGold");
    }

    //탐사 지도 해금
    public void ExploreMapUnlock(int id)
    {
        IgaworksUnityPluginAOS.Adbrix.retention("ExploreMapUnlock", id.ToString());
        AdBrixPluginIOS.Retention("ExploreMapUnlock");
    }

    //탐사에서 획득한 금화
    public void RandomEventReward(int gold)
    {
        IgaworksUnityPluginAOS.Adbrix.retention("RandomEventReward", gold.ToString());
        AdBrixPluginIOS.Retention("RandomEventReward");
    }

    //레이드 정복
    public void BossKill(int id)
    {
        IgaworksUnityPluginAOS.Adbrix.retention("BossKill", id.ToString());
        AdBrixPluginIOS.Retention("BossKill");
    }

    //pvp 전투
    public void PvPAttack(bool isWin)
    {
        // Sent as "True" for a win and "False" for a loss.
        IgaworksUnityPluginAOS.Adbrix.retention("PvPAttack", isWin.ToString());
        AdBrixPluginIOS.Retention("PvPAttack");
    }

    //상점에서 상품 구매
    public void MarketBuy(int id)
    {
        IgaworksUnityPluginAOS.Adbrix.retention("MarketBuy", id.ToString());
        AdBrixPluginIOS.Retention("MarketBuy");
    }

    //홈 성벽 보수
    public void GateRepair(int gold)
    {
        IgaworksUnityPluginAOS.Adbrix.retention("GateRepair", gold.ToString());
        AdBrixPluginIOS.Retention("GateRepair");
    }

    //홈에서 버프 광고 보상
    public void LobbyAdReward(int gold)
    {
        IgaworksUnityPluginAOS.Adbrix.retention("LobbyAdReward", gold.ToString());
        AdBrixPluginIOS.Retention("LobbyAdReward");
    }

    //탐사 도중 버프 광고 보상
    public void ExploreRetrunAdReward(int gold)
    {
        IgaworksUnityPluginAOS.Adbrix.retention("ExploreReturnAdReward", gold.ToString());
        AdBrixPluginIOS.Retention("ExploreReturnAdReward");
    }

    //지하 해금
    public void UnlockFloor(int id)
    {
        IgaworksUnityPluginAOS.Adbrix.retention("UnlockFloor", id.ToString());
        AdBrixPluginIOS.Retention("UnlockFloor");
    }

    //캐릭터 사망 지점
    public void CharacterDead(int mapId, int stageId)
    {
        // Both ids are packed into one string. For example, mapId 3 and stageId 12 give
        // "MapId:3,StageId:12".
        string tmp = "MapId:" + mapId + ",StageId:" + stageId;
        IgaworksUnityPluginAOS.Adbrix.retention("CharacterDead", tmp);
        AdBrixPluginIOS.Retention("CharacterDead");
    }

    //캐릭터 부활 지점
    public void CharacterRevival(int mapId, int stageId)
    {
        // Same packed format as CharacterDead, so death and revival spots can be matched.
        string tmp = "MapId:" + mapId + ",StageId:" + stageId;
        IgaworksUnityPluginAOS.Adbrix.retention("CharacterRevival", tmp);
        AdBrixPluginIOS.Retention("CharacterRevival");
    }

    //아이템 제작 완료
    public void ItemProductComplete(int id)
    {
        IgaworksUnityPluginAOS.Adbrix.retention("ItemProductComplete", id.ToString());
        AdBrixPluginIOS.Retention("ItemProductComplete");
    }

    //레벨업
    public void CharacterLevelUp(int level)
    {
        IgaworksUnityPluginAOS.Adbrix.retention("CharacterLevelUp", level.ToString());
        AdBrixPluginIOS.Retention("CharacterLevelUp");
    }

    //원정 진행시간 체크
    public void ExploreTimeCheck(int second)
    {
        // Duration is passed as the number of seconds in decimal text.
        IgaworksUnityPluginAOS.Adbrix.retention("ExploreTimeCheck", second.ToString());
        AdBrixPluginIOS.Retention("ExploreTimeCheck");
    }

    //원정 시작
    public void ExploreStart(int mapId)
    {
        IgaworksUnityPluginAOS.Adbrix.retention("ExploreStart", mapId.ToString());
        AdBrixPluginIOS.Retention("ExploreStart");
    }
    
    #endregion
}
