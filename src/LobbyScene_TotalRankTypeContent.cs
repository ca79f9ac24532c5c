/*
 * Holds which total-ranking category this entry stands for; its click handler is empty.
 */
using UnityEngine;

public class LobbyScene_TotalRankTypeContent : MonoBehaviour
{
    public enum Type
    {
        BestCreateGold = 1,
        BestBattlePoint = 2,
        Ap =3,
        Dp=4
    }

    public Type m_eTotalRankType;

    void OnClick()
    {

    }
}
