/*
 * Steps through a list of tutorial pages one at a time, with m_iNowContent as the index of the
 * visible page. OpenPanel hides every page and starts at -1 so that NextContent lands on page 0.
 * Moving past the last page advances TutorialManager and destroys the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Tutorial_PagePanel : MonoBehaviour
{
	public UILabel m_pContentNum;
	public List<GameObject> m_lTutorialPageList;

	int m_iNowContent;

	public void OpenPanel()
	{
		for(int i = 0; i < m_lTutorialPageList.Count; i++)
		{
			m_lTutorialPageList[i].gameObject.SetActive(false);
		}

		m_iNowContent = -1;

		NextContent();
	}

	public void NextContent()
	{
		if (m_iNowContent >= 0)
		{
			m_lTutorialPageList[m_iNowContent].gameObject.SetActive(false);
		}
		++m_iNowContent;

		if (m_iNowContent < m_lTutorialPageList.Count)
		{
			UpdateContent();
		}
		else
		{
			TutorialManager.Instance.NextStep();
			DestroyImmediate(gameObject);
		}
	}

	public void PrevContent()
	{
		if (m_iNowContent > 0)
		{
			m_lTutorialPageList[m_iNowContent].gameObject.SetActive(false);
		}
		--m_iNowContent;

		if (m_iNowContent >= 0)
		{
			UpdateContent();
		}
		else
        {
			// Backing up from page 0 leaves that page shown and clamps the index to 0 without
			// refreshing.
			m_iNowContent = 0;
        }
	}

	void UpdateContent()
	{
		if (m_iNowContent == 0)
		{
			transform.Find("PrevStepBtn").gameObject.SetActive(false);
		}
		else
		{
			transform.Find("PrevStepBtn").gameObject.SetActive(true);
		}
		
		m_pContentNum.text = (m_iNowContent + 1) + " / " + m_lTutorialPageList.Count;
		m_lTutorialPageList[m_iNowContent].gameObject.SetActive(true);
	}
}
