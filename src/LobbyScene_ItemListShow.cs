using UnityEngine;

/// <summary>
/// Sits on each category toggle of the inventory and names the item category the toggle shows.
/// </summary>
public class LobbyScene_ItemListShow : MonoBehaviour
{
    public enum ShowType
    {
        All,
        Weapon,
        Suit,
        Mask,
        Bot,
    }

    public ShowType m_eShowType = ShowType.All;
}
