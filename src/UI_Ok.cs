using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class UI_Ok
{
    public enum State
    {
        GameExit,
        AdContinue,
        Normal,
        Update,
        ReLogin,
        ReStart,
        IngameBuffCube,
        UnlockOccupation,
        PaySuccess_OpenMail,
    }
}
