/*
 * Draws one shelter floor from its RoomFloorData. Init places it by floor number and calls
 * SetRoom, which shows the lock or open state, name and level, grows or shrinks the slot objects
 * to the current level's slot count, and fills each slot with the citizen whose slot index
 * matches. GetSlot, GetEmptySlot and GetSlotPos read the slot list as SetRoom last built it. Gate
 * and create floors also show gate HP or gold time, refreshed through UpdateGateState and
 * UpdateCreateTime. UpgradeAnim redraws the floor, then plays a short vertical pulse and keeps
 * only one such sequence alive at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// One floor of the shelter: locked or open, its level, its work slots with their workers and the
/// labels of its room type (gate HP, gold production time).
/// </summary>
public class LobbyScene_Room : MonoBehaviour
{
    // Room type numbers as the rooms table writes them.
    public enum RoomType
    {
        /// <summary>
        /// GetRoomType casts the table's m_iType straight to this enum, so a number outside these
        /// values still casts but matches none of the type checks in SetRoom.
        /// </summary>
        Live = 1,
        Create = 2,
        Gate = 3,
        Product = 4,
        Cure = 5,
    }

    public const float WALK_Y = -1.1f;       // height citizens walk at, local to the room
    /// <summary>
    /// Slot x positions span MIN_X to MAX_X at WALK_Y, spread by GetSlotXPos.
    /// </summary>
    public const float MIN_X = -2.8f;
    public const float MAX_X = 2.8f;

    public RoomManager.RoomFloorData m_pFloorData;
    public int m_iFloor;                     // 1 for the top floor

    LobbyScene_Controller m_pLobbyScene;
    List<LobbyScene_RoomSlot> m_lSlotList = new List<LobbyScene_RoomSlot>();
    Sequence m_pUpgradeSeq = null;

    public void Init(RoomManager.RoomFloorData floorData, int floor, LobbyScene_Controller lobbyScene)
    {
        m_pFloorData = floorData;
        m_iFloor = floor;
        m_pLobbyScene = lobbyScene;
        gameObject.name = "Room_" + floorData.m_iId;
        // Floor 1 sits at y 0 and each lower floor one ROOM_HEIGHT further down, so floor 3 is at
        // -2 * ROOM_HEIGHT.
        transform.localPosition = new Vector3(0f, -(floor - 1) * LobbyScene_Controller.ROOM_HEIGHT, 0f);
        SetRoom();
    }

    public RoomType GetRoomType()
    {
        // The type comes from the rooms table row of the floor's shelter room id, not from the
        // floor data itself.
        return (RoomType)RoomManager.GetInst().GetRoomData(m_pFloorData.m_iShelterRoomId).m_iType;
    }

    public float GetWalkYPos()
    {
        return WALK_Y;
    }

    /// <summary>
    /// Redraws the floor from its data: lock, name, level, one slot per slot of its level with the
    /// citizen working there, and the type's own labels.
    /// </summary>
    public void SetRoom()
    {
        RoomType type = GetRoomType();
        bool isLock = m_pFloorData.m_isLock;

        transform.Find("Lock").gameObject.SetActive(isLock);
        transform.Find("Open").gameObject.SetActive(!isLock);
        transform.Find("Name").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("ROOM_NAME_" + m_pFloorData.m_iShelterRoomId);
        transform.Find("Level").GetComponent<UILabel>().text = "Lv." + m_pFloorData.m_iLevel;

        // A locked floor gets zero slots, so the loops below destroy every existing slot object.
        int slotCount = isLock ? 0 : RoomManager.GetInst().GetRoomNowLevelData(m_pFloorData).m_iSlotCount;
        Transform slotRoot = transform.Find("Open/Slots");
        // Existing slot objects are reused and only missing ones are built. Each gets a Name child
        // with a UILabel because LobbyScene_RoomSlot.SetSlot looks that child up.
        while (m_lSlotList.Count < slotCount)
        {
            GameObject slotObj = new GameObject("Slot" + m_lSlotList.Count);
            slotObj.transform.SetParent(slotRoot);
            GameObject nameObj = new GameObject("Name");
            nameObj.transform.SetParent(slotObj.transform);
            nameObj.AddComponent<UILabel>();
            m_lSlotList.Add(slotObj.AddComponent<LobbyScene_RoomSlot>());
        }
        // Extra slots go from the end and are destroyed immediately, so the list and the Slots
        // children agree before positions are set.
        while (m_lSlotList.Count > slotCount)
        {
            DestroyImmediate(m_lSlotList[m_lSlotList.Count - 1].gameObject);
            m_lSlotList.RemoveAt(m_lSlotList.Count - 1);
        }
        // Positions are set only after the list reaches its final size, because GetSlotXPos
        // divides by the current count.
        for (int i = 0; i < m_lSlotList.Count; i++)
        {
            m_lSlotList[i].transform.localPosition = new Vector3(GetSlotXPos(i), WALK_Y, 0f);
            // A slot with no matching citizen gets null and shows the empty text.
            m_lSlotList[i].SetSlot(this, i, FindSlotCharacter(i));
        }

        transform.Find("Open/Gate").gameObject.SetActive(!isLock && type == RoomType.Gate);
        transform.Find("Open/Create").gameObject.SetActive(!isLock && type == RoomType.Create);
        if (!isLock && type == RoomType.Gate)
        {
            UpdateGateState();
        }
        if (!isLock && type == RoomType.Create)
        {
            UpdateCreateTime(m_pLobbyScene.GetCreateRemainTime());
        }
    }

    /// <summary>
    /// Linear search by m_iSlot. If two citizens share a slot, the first in the floor list wins;
    /// the result is null when none matches.
    /// </summary>
    CharacterManager.CharacterOwn FindSlotCharacter(int slot)
    {
        List<CharacterManager.CharacterOwn> slotList = m_pFloorData.m_lSlotCharacterList;
        for (int i = 0; i < slotList.Count; i++)
        {
            if (slotList[i].m_iSlot == slot)
            {
                return slotList[i];
            }
        }
        return null;
    }

    // Slots spread evenly over the walkable width.
    float GetSlotXPos(int slot)
    {
        // With 3 slots, slot 0 is at -2.8, slot 1 at -2.8 + 5.6 * 1 / 2 = 0, and slot 2 at 2.8. A
        // single slot sits at the centre, which also avoids dividing by zero.
        int count = m_lSlotList.Count;
        if (count <= 1)
        {
            return 0f;
        }
        return MIN_X + (MAX_X - MIN_X) * slot / (count - 1);
    }

    public LobbyScene_RoomSlot GetSlot(int slot)
    {
        // An out-of-range index returns null. LobbyScene_RoomPanel loops over slots until it gets
        // this null.
        if (slot < 0 || slot >= m_lSlotList.Count)
        {
            return null;
        }
        return m_lSlotList[slot];
    }

    public LobbyScene_RoomSlot GetEmptySlot()
    {
        // Returns the first free slot in index order, or null when every slot is taken or the
        // floor is locked and has none.
        for (int i = 0; i < m_lSlotList.Count; i++)
        {
            if (m_lSlotList[i].m_pCharacterOwn == null)
            {
                return m_lSlotList[i];
            }
        }
        return null;
    }

    public Vector2 GetSlotPos(int slot)
    {
        // Uses the current slot count, so the same index can give a different x after SetRoom
        // changes the count. Both values are local to the room.
        return new Vector2(GetSlotXPos(slot), WALK_Y);
    }

    // Gate HP against the gate floor's full HP; a damaged gate shows its crack.
    public void UpdateGateState()
    {
        // Max HP comes from the floor's current level data and current HP from SceneTransManager.
        // The crack shows whenever current HP is below max.
        int maxHp = RoomManager.GetInst().GetRoomNowLevelData(m_pFloorData).m_iHp;
        int nowHp = SceneTransManager.GetInst().GetGateHp();
        transform.Find("Open/Gate/Hp").GetComponent<UILabel>().text = nowHp + "/" + maxHp;
        transform.Find("Open/Gate/Damaged").gameObject.SetActive(nowHp < maxHp);
    }

    public void UpdateCreateTime(int remainTime)
    {
        UILabel timeLabel = transform.Find("Open/Create/Time").GetComponent<UILabel>();
        // Zero or less means the gold can be collected, shown as the ready text instead of a time.
        if (remainTime > 0)
        {
            timeLabel.text = SubUtill.GetStringTimeBySecond(remainTime);
        }
        else
        {
            timeLabel.text = LanguageManager.GetInst().GetText("CREATE_GOLD_READY");
        }
    }

    public void SetUnlockAble(bool isAble)
    {
        transform.Find("Lock/UnlockAble").gameObject.SetActive(isAble);
    }

    // The upgraded floor is redrawn and pulses once under its upgrade effect.
    public void UpgradeAnim()
    {
        // Redrawing first makes the pulse show the new level.
        SetRoom();
        // Killing the running sequence stops two tweens from writing localScale at once. The new
        // sequence's end then restores the scale and hides the effect.
        if (m_pUpgradeSeq != null)
        {
            m_pUpgradeSeq.Kill();
        }
        GameObject effect = transform.Find("UpgradeEffect").gameObject;
        effect.SetActive(true);
        float scale = 1f;
        m_pUpgradeSeq = DOTween.Sequence();
        // The y scale goes 1 to 1.1 in 0.15 s, back to 1 in 0.15 s, then holds 0.5 s, for 0.8 s in
        // all.
        m_pUpgradeSeq.Append(DOTween.To(() => scale, x =>
        {
            scale = x;
            transform.localScale = new Vector3(1f, scale, 1f);
        }, 1.1f, 0.15f));
        m_pUpgradeSeq.Append(DOTween.To(() => scale, x =>
        {
            scale = x;
            transform.localScale = new Vector3(1f, scale, 1f);
        }, 1f, 0.15f));
        m_pUpgradeSeq.AppendInterval(0.5f);
        m_pUpgradeSeq.AppendCallback(delegate ()
        {
            // Sets scale exactly to 1 after the tweens, and clears the field so the next call does
            // not kill a finished sequence.
            transform.localScale = new Vector3(1f, 1f, 1f);
            effect.SetActive(false);
            m_pUpgradeSeq = null;
        });
        m_pUpgradeSeq.Play();
    }
}
