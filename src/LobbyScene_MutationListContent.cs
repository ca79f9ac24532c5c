using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LobbyScene_MutationListContent : MonoBehaviour
{
    public LobbyScene_MutationListContent.MutationListItemCellData GetCellData() { return default; }
    public void UpdateData(LobbyScene_MutationListContent.MutationListItemCellData p0) { }
    public class MutationListItemCellData
    {
        public int Index;
        public CharacterManager.CharacterOwn m_pCharacterOwn;
    }
}
