using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class GlobalDefine
{
    public enum eCITIZEN_GRADE_TYPE
    {
        LOBBY,
    }
    public enum eCITIZEN_SEX_TYPE
    {
        WOMAN,
    }
    public enum eITEM_TYPE
    {
        SUIT,
        MASK,
    }
    public enum GenderType
    {
        Male,
        Female,
    }
    public enum ITEM_HAIR
    {
        None,
    }
    public enum ItemType
    {
        Suit,
        Mask,
    }
    public enum LoginType
    {
        DORSALIO,
    }
    public enum RareType
    {
        Elite,
        Legend,
    }
}
