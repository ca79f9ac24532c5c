/*
 * Declares an empty nested data class inside the auto-explore manager.
 */
using UnityEngine;
using DG.Tweening;

public class AutoExploreManager
{
    public class AutoExploreData
    {
        
    }
}
