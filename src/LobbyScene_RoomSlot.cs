using UnityEngine;

/// <summary>
/// A work slot of a floor and the citizen (or mutation, on the cure floor) working in it.
/// </summary>
public class LobbyScene_RoomSlot : MonoBehaviour
{
    public int m_iSlot;                                   // 0 for the first slot of the floor
    public CharacterManager.CharacterOwn m_pCharacterOwn; // null while the slot is free

    public void SetSlot(LobbyScene_Room room, int slot, CharacterManager.CharacterOwn characterOwn)
    {
        m_iSlot = slot;
        m_pCharacterOwn = characterOwn;
        transform.Find("Name").GetComponent<UILabel>().text = characterOwn != null ? characterOwn.m_pData.m_strName : LanguageManager.GetInst().GetText("SLOT_EMPTY");
    }
}
