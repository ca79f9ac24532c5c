/*
 * Holds lists of monster, monster-set and drop records in a lazily created single instance and
 * finds records by id. GetInst builds the instance on its first call, and Destroy drops that
 * reference so the next GetInst starts with empty lists. Both lookups scan their list in order and
 * return the first record whose m_iId matches, or null when none does.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterManager
{
	static MonsterManager m_pInst = null;

	public List<MonsterData> m_lMonsterDataList;
	public List<MonsterSetData> m_lMonsterSetDataList;
	/// <summary>
	/// Unlike the other two lists, this one is created at declaration rather than in the
	/// constructor; either way, all three exist before GetInst returns.
	/// </summary>
	public List<MonsterDropData> m_lMonsterDropDataList = new List<MonsterDropData>();
	public MonsterManager()
	{
		m_lMonsterDataList = new List<MonsterData>();
		m_lMonsterSetDataList = new List<MonsterSetData>();
	}

	public static MonsterManager GetInst()
	{
		if (m_pInst == null) {
			m_pInst = new MonsterManager();
		}
		return m_pInst;
	}
	
	public void Destroy()
	{
		m_pInst = null;
	}


	/// <summary>
	/// With duplicate ids the earliest entry in list order wins; an empty list returns null at
	/// once.
	/// </summary>
	public MonsterData GetMonsterData(int id)
	{
		for(int i=0;i<m_lMonsterDataList.Count;i++)
		{
			if(m_lMonsterDataList[i].m_iId == id)
			{
				return m_lMonsterDataList[i];
			}
		}


		return null;
	}

	public MonsterSetData GetMonsterSetData(int id) {
		for(int i=0;i<m_lMonsterSetDataList.Count;i++)
		{
			if(m_lMonsterSetDataList[i].m_iId == id)
			{	
				
				return m_lMonsterSetDataList[i];
			}
		}
		return null;
	}

	public class MonsterDropData {
		public int m_iId;
		public int[,] m_aMonsterItemCntRate;
		public int[,] m_aMonsterItemSetRate;
	}
	
	public class MonsterData
	{
		public int m_iId;

		public string m_strResName;
		public string m_strThumbnailName;
		public int m_iGrade;
		public int m_iHp;
		public int m_iSpeed;
		public int m_iCollisionDamage;
		public int m_iExp;
		public string m_strShowName;
		public int m_iLongAttackMissileId;
		public int m_iLongAttackDamage;
		public float m_fLongAttackDelay;
		public int m_iPollutionDamage;

		public bool m_isKill;
		
		public int[] m_aDropId;
		public List<MonsterDropData> li_MonsterDrop;
	}

	public class MonsterSetData {
		public int m_iId;
		public int[,] m_aSet;
	}
}
