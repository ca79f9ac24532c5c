/*
 * Keeps one lazily created, shared table of per-level ability rows and finds a row by its level.
 * The list starts empty and is filled through its public field. Destroy only drops the shared
 * reference, so the next GetInst call builds a new, empty table.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbilityTableManager
{
    public class AbilityData
    {
        public int m_iLevel;

        public int m_iCon;
        public int m_iStr;
        public int m_iDex;
        public int m_iLuck;
        public int m_iSpeed;
        public int m_iResist;
    }

    public List<AbilityData> m_lCitizenAbiliyDataList;

    private static AbilityTableManager m_pInst = null;

    public AbilityTableManager()
    {
        m_lCitizenAbiliyDataList = new List<AbilityData>();
    }

    public static AbilityTableManager GetInst()
    {
        if (m_pInst == null)
            m_pInst = new AbilityTableManager();

        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    public AbilityData GetAbilityData(int level)
    {
        // Scans the list in order and returns the first row whose level matches. When no row
        // matches it returns null, so callers must check for null.
        for(int i = 0 ; i < m_lCitizenAbiliyDataList.Count; i++ )
        {
            if( m_lCitizenAbiliyDataList[i].m_iLevel == level)
                return m_lCitizenAbiliyDataList[i];
        }

        return null;
    }
}
