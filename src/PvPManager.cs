using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class PvPManager
{
    public bool m_isWin;
    public List<CharacterManager.CharacterOwn> m_lBattleUnitList;
    public object m_pEnemyData;
    public object m_pMyStrikers;
    public object m_pPrevSeasonRankData;
    public void Destroy() { }
    public static PvPManager GetInst() { return default; }
    public object GetSeed() { return default; }
}
