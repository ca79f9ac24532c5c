using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public enum BonusEventType
{
    FUEL_RARE,
    FUEL_UNIQUE,
    FUEL_NORMAL,
    EXPLORE_GOLD,
    EXPLORE_EXP,
    PRODUCTION_COIN,
}
