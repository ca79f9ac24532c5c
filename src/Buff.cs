using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class Buff
{
    public float m_fNowConsumeValue;
    public int m_iConsumeValue;
    public BuffManager.buffData m_pBuffData;
}
