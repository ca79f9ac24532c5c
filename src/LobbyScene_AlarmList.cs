using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LobbyScene_AlarmList
{
    public void AutoExploreCheck() { }
    public void CompleteCreateCheck() { }
    public void CompleteCureCheck() { }
    public void CompleteMissionCheck() { }
    public void ExploreWaitCharacterCheck() { }
    public GameObject GetAlarm(int p0) { return default; }
    public void NextMapUnlockCheck() { }
    public void WaitCitizenCheck() { }
    public void WaitMutationCheck() { }
    public enum Type
    {
        Cure,
        Hospital,
    }
}
