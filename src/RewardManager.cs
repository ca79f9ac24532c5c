using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class RewardManager
{
    public List<RewardManager.RewardData> m_lGetRewardList; // PENDING W2
    public void Destroy() { }
    public static RewardManager GetInst() { return default; }
    public List<RewardManager.RewardData> GetRewardPackgeComponent(int refID) { return default; }
    public class RewardData
    {
        public RewardManager.Type m_eType;
        public int m_iRefId;
        public string m_strRef;
    }
    public enum Type
    {
        Gold,
        Ruby,
        PrepareBuff,
        Package,
        Gacha,
        CitizenGacha,
        Item,
        MutationGacha,
        NamedCitizenGacha,
        Entity,
        Fuel,
        Character,
        NamedCitizen,
    }
}
