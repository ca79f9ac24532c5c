using System.Collections.Generic;
using UnityEngine;
using ChemiJson;

/// <summary>
/// Lazily created singleton. The lists start empty and are filled by other code.
/// </summary>
public class BuffManager
{
    /// <summary>
    /// Numbering starts at 1 and runs on implicitly. Inserting a member mid-list shifts every later
    /// value.
    /// </summary>
    public enum Type
    {
        HpPlus = 1,             //Hp 회복 증가
        RpPlus,                 //Rp 회복 증가
        PollutionStimulant,     //오염도 감소
        FocusStimulant,         //집중값 증가
        MagnetStimulant,        //자석 범위 증가
        HpMinus,                //Hp 회복 감소
        RpMinus,                //Rp 회복 감소
        SpeedUp,                //이동 속도 증가
        SpeedDown,              //이동 속도 감소
        ControllReverse,        //조이스틱 조작이 반대로 됨
        Stun,                   //이동 불가능
        AttackUp,               //공격력 증가
        AttackSpeed,            //공격 속도 증가
        AttackDelay,            //공격 속도 감소
        AttackShield,           //공격 차단 및 횟수 감소
        MissileMoveType,        //유도탄 전환
        MissilePlusCnt,         //타격 미사일 개수 증가
        MissileBuffType,        //적용되는 미사일 타입 변경
        Poison,                 //데미지 지속 증가 효과 (독)
        Knockback,              //넉백 증가
        ExplosionRange,         //미니 미사일에만 적용, 폭발 범위 증가
        Small,                  //캐릭터, 몬스터, 미사일 크기 감소
        HpRevival,              //현재 Hp 회복
        RpRevival,              //현재 Rp 회복
        HpPlusUp,               //HpPlus 가 적용될 수치 자체를 증가
        RpPlusUp,               //RpPlus 가 적용될 수치 자체를 증가
        DamageReflection,       //반사 데미지 : 대상만
        DamageShield,           //데미지 쉴드 : 범위
        HpLessAddBuff,          //특정 % 밑으로 Hp 감소시 버프 부여 : 대상만
        RpLessAddBuff,          //특정 % 밑으로 Rp 감소시 버프 부여 : 대상만
        RescueHpPlusRate,       //구조선에서 회복되는 Hp 증가
        RescueRpPlusRate,       //구조선에서 회복되는 Rp 증가
        RescueExpPlusRate,      //구조선에서 얻는 Exp 증가
        OpenBoxExpPlusRate,     //자원 지대 획득 Exp 증가
    }
    
    public class buffData
    {
        public int m_iId;
        public Type m_eType;
        public int m_iConditionValue;
        public int m_iConsumeType;
        public int m_iConsumeValue;
        public int m_iConsumeAccrueType;
        public bool m_isValueAccrue;
        public float m_fValue;
        public bool m_isDebuff;
        public bool m_isGetEffectShow;          //획득 이펙트 출력 유무
        public bool m_isActiveEffectShow;       //버프 효과 유지 동안 이펙트 출력 유무
        public string m_strResName;
        public bool m_isRevivalReAdd;           //부활시 재 부여 여부
    }

    public class BuffSetData
    {
        public int m_iId;
        public int[] m_aBuffIds;
        public string m_strResName;
    }

    public class PrepareBuff
    {
        public int m_iId;
        public string m_strResName;
        public int m_iGetRuby;
        public int m_iCount;
    }

    public List<buffData> m_lBuffDataList;
    public List<BuffSetData> m_lBuffPackDataList;
    public List<PrepareBuff> m_lPrepareBuffDataList;

    public List<int> m_lSelectPrepareBuffIds;

    private static BuffManager m_pInst;
    public BuffManager()
    {
        m_lBuffDataList = new List<buffData>();
        m_lBuffPackDataList = new List<BuffSetData>();
        m_lPrepareBuffDataList = new List<PrepareBuff>();
        m_lSelectPrepareBuffIds = new List<int>();
    }

    public static BuffManager GetInst()
    {
        if(m_pInst == null)
            m_pInst = new BuffManager();
        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    /// <summary>
    /// Linear search where the first match wins. Returns null when no entry has the id.
    /// </summary>
    public buffData GetBuffData(int id)
    {
        for(int i = 0; i < m_lBuffDataList.Count; i++)
        {
            if(m_lBuffDataList[i].m_iId == id)
                return m_lBuffDataList[i];
        }

        return null;
    }

    public BuffSetData GetBuffPackData(int id)
    {
        for(int i = 0; i < m_lBuffPackDataList.Count; i++)
        {
            if(m_lBuffPackDataList[i].m_iId == id)
                return m_lBuffPackDataList[i];
        }

        return null;
    }

    public PrepareBuff GetPrepareBuffData(int id)
    {
        for(int i = 0; i < m_lPrepareBuffDataList.Count; i++)
        {
            if(m_lPrepareBuffDataList[i].m_iId == id)
                return m_lPrepareBuffDataList[i];
        }

        return null;
    }

    /// <summary>
    /// Counts are zeroed but the entries are kept. Call this before ParsePrepareBuff so ids missing
    /// from new data don't keep old counts.
    /// </summary>
    public void ParsePrepareBuffClear()
    {
        for(int i = 0; i < m_lPrepareBuffDataList.Count; i++)
        {
            m_lPrepareBuffDataList[i].m_iCount = 0;
        }
    }

    public void ParsePrepareBuff(JsonObjectCollection datas)
    {
        for(int i = 0; i < datas.Count; i++)
        {
            for(int j = 0; j < m_lPrepareBuffDataList.Count; j++)
            {
                // Each key is a buff id as text, e.g. {"3": 2} sets id 3's count to 2. Ids with no
                // entry in the list are ignored, and a non-numeric key throws.
                if(m_lPrepareBuffDataList[j].m_iId == int.Parse(datas[i].GetName()))
                {
                    m_lPrepareBuffDataList[j].m_iCount = int.Parse(datas[i].GetValue().ToString());
                    break;
                }
            }

        }
    }

    public void AddPrepareBuff(int id, int count)
    {
        for(int i = 0; i < m_lPrepareBuffDataList.Count; i++)
        {
            if(m_lPrepareBuffDataList[i].m_iId == id)
            {
                // An unknown id changes nothing. No upper bound is applied.
                m_lPrepareBuffDataList[i].m_iCount += count;
                break;
            }
        }
    }

    public void MinusPrepareBuff(int id, int count)
    {
        for(int i = 0; i < m_lPrepareBuffDataList.Count; i++)
        {
            if(m_lPrepareBuffDataList[i].m_iId == id)
            {
                m_lPrepareBuffDataList[i].m_iCount -= count;
                // Counts never go below zero: a count of 1 minus 3 gives 0.
                if(m_lPrepareBuffDataList[i].m_iCount < 0)
                    m_lPrepareBuffDataList[i].m_iCount = 0;
                break;
            }
        }
    }

}
