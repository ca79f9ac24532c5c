/*
 * Keeps the explorer's own state during a run. Init takes current HP and RP from the CharacterOwn,
 * and max values and speed from the caller. Damage lowers both values and writes them back into
 * the CharacterOwn; at zero HP it marks the unit dead and opens the result panel, until
 * StartRevival sets new values and returns the unit to moving. Buffs from a pack are kept in a
 * list paired by index with their list entries, counted down each frame in Update and removed in
 * pairs when used up. The ad box is only stored and handed back.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The explorer of the run: the character the player sent out, its HP and RP, its speed and the
/// buffs it carries. The controller moves it through the stages.
/// </summary>
public class PlayScene_CharacterUnit : UnitBase
{
    public PlayScene_Controller m_pPlayScene;

    public UIGrid m_pBuffListGrid;
    public GameObject m_pBuffListContentRes;

    public CharacterManager.CharacterOwn m_pCharacterOwn;

    private int m_iMaxHp;
    private int m_iMaxRp;
    private float m_fHp;
    private float m_fRp;
    private float m_fMoveSpeed;
    /// <summary>
    /// Starts equal to m_fMoveSpeed and changes only through SetNowSpeed, while the base speed
    /// stays as Init set it.
    /// </summary>
    private float m_fNowSpeed;

    /// <summary>
    /// An index in this list and in m_lBuffContentList is the same buff. GetBuffPack adds and
    /// RemoveBuff removes in pairs to keep the two aligned.
    /// </summary>
    private List<Buff> m_lBuffList = new List<Buff>();
    private List<PlayScene_BuffListContent> m_lBuffContentList = new List<PlayScene_BuffListContent>();

    private PlayScene_AdBox m_pNowAdBox;

    public void Init(CharacterManager.CharacterOwn character, int maxHp, int maxRp, float moveSpeed)
    {
        m_pCharacterOwn = character;
        m_iMaxHp = maxHp;
        m_iMaxRp = maxRp;
        m_fHp = character.m_iHp;
        m_fRp = character.m_iRp;
        m_fMoveSpeed = moveSpeed;
        m_fNowSpeed = moveSpeed;
    }

    private void Update()
    {
        // A dead unit's buffs stop counting down.
        if (m_eUnitState == UnitState.Dead)
        {
            return;
        }

        // A buff is used up over the seconds of its consume value.
        for (int i = m_lBuffList.Count - 1; i >= 0; i--)
        {
            // Iterating from the end lets RemoveBuff shift later items without skipping any. A
            // buff at 0.01 with a 0.016 s frame reaches -0.006 and is removed this frame.
            m_lBuffList[i].m_fNowConsumeValue -= Time.deltaTime;

            if (m_lBuffList[i].m_fNowConsumeValue <= 0)
            {
                RemoveBuff(i);
            }
        }
    }

    public int GetMaxHp()
    {
        return m_iMaxHp;
    }

    public int GetMaxRp()
    {
        return m_iMaxRp;
    }

    public float GetRp()
    {
        return m_fRp;
    }

    public int GetAp()
    {
        return CharacterManager.GetInst().GetCharacterAp(m_pCharacterOwn);
    }

    public float GetMoveSpeed()
    {
        return m_fMoveSpeed;
    }

    public float GetNowSpeed()
    {
        return m_fNowSpeed;
    }

    public void SetNowSpeed(float speed)
    {
        m_fNowSpeed = speed;
    }

    public PlayScene_AdBox GetNowAdBox()
    {
        return m_pNowAdBox;
    }

    public void SetNowAdBox(PlayScene_AdBox adBox)
    {
        m_pNowAdBox = adBox;
    }

    public void Damage(float hpDamage, float rpDamage)
    {
        m_fRp = Mathf.Max(0, m_fRp - rpDamage);
        m_fHp = Mathf.Max(0, m_fHp - hpDamage);

        // Both values stop at 0. HP is written back rounded up, so 0.2 HP left still counts as 1
        // and the unit stays alive; RP is truncated.
        m_pCharacterOwn.m_iHp = Mathf.CeilToInt(m_fHp);
        m_pCharacterOwn.m_iRp = (int)m_fRp;

        // Death needs the rounded HP to be 0, which means the float HP is exactly 0. The heartbeat
        // loops until StartRevival stops it.
        if (m_pCharacterOwn.m_iHp == 0)
        {
            m_eUnitState = UnitState.Dead;
            SoundManager.Instance.Play("uw_snd_heartbeat", 0, true);
            m_pPlayScene.OpenResultPanel();
        }
    }

    public void StartRevival(int hp, int rp)
    {
        // Revival sets the values as given, with no cap at the max values.
        m_fHp = hp;
        m_fRp = rp;
        m_pCharacterOwn.m_iHp = hp;
        m_pCharacterOwn.m_iRp = rp;

        SoundManager.Instance.Stop("uw_snd_heartbeat");
        m_eUnitState = UnitState.Move;
    }

    // Each buff of the pack lasts the seconds of its consume value, listed with its gauge.
    public void GetBuffPack(int buffPackId)
    {
        // Makes one Buff per id in the pack, duplicates included, each with its own list entry.
        int[] buffIds = BuffManager.GetInst().GetBuffPackData(buffPackId).m_aBuffIds;

        for (int i = 0; i < buffIds.Length; i++)
        {
            Buff buff = new Buff(BuffManager.GetInst().GetBuffData(buffIds[i]));
            m_lBuffList.Add(buff);

            PlayScene_BuffListContent content = NGUITools.AddChild(m_pBuffListGrid.gameObject, m_pBuffListContentRes).GetComponent<PlayScene_BuffListContent>();
            content.Init(buff);
            m_lBuffContentList.Add(content);
        }

        m_pBuffListGrid.Reposition();
    }

    private void RemoveBuff(int index)
    {
        m_lBuffList.RemoveAt(index);

        m_lBuffContentList[index].gameObject.SetActive(false);
        Destroy(m_lBuffContentList[index].gameObject);
        m_lBuffContentList.RemoveAt(index);

        m_pBuffListGrid.Reposition();
    }
}
