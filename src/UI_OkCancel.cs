using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class UI_OkCancel
{
    public enum State
    {
        InventoryUp,
        RareSell,
        RareFuel,
        DropOut,
        GuestLoginWarning,
        Exit,
        GoogleMapping,
        CitizenAllRemoveOk,
        MutationAllRemoveOk,
        MappingLogin,
    }
}
