using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LobbyScene_CitizenListContent : MonoBehaviour
{
    public LobbyScene_CitizenListContent.CitizenListItemCellData GetCellData() { return default; }
    public CharacterManager.CharacterOwn GetCharacterOwn() { return default; }
    public void UpdateData(LobbyScene_CitizenListContent.CitizenListItemCellData p0) { }
    public class CitizenListItemCellData
    {
        public int Index;
        public CharacterManager.CharacterOwn m_pCharacterOwn;
    }
}
