using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class PlayScene_CharacterUnit : UnitBase
{
    public CharacterManager.CharacterOwn m_pCharacterOwn;
    public void GetBuffPack(int m_iAdBuffPackId) { }
    public int GetMaxHp() { return default; }
    public int GetMaxRp() { return default; }
    public float GetMoveSpeed() { return default; }
    public PlayScene_AdBox GetNowAdBox() { return default; }
    public int GetRp() { return default; }
    public UnitBase.UnitState GetUnitState() { return default; }
    public void SetNowAdBox(object p0) { }
    public void SetNowSpeed(float p0) { }
    public void StartRevival(int p0, int p1) { }
}
