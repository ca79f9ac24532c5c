/*
 * Draws outlined text from a parent TextMesh and child TextMesh copies. Init copies the parent's
 * text into every child, and the two colour setters tint the parent and the children separately
 * while storing those colours for the getters. Every child must carry a TextMesh.
 */
using UnityEngine;

public class TextMeshOutLine : MonoBehaviour 
{
	Color m_pTextColor;
	Color m_pOutTextColor;

	public TextMeshOutLine()
	{

	}
	public void Init()
	{
        for(int i = 0; i < transform.childCount; ++i)
		{
			transform.GetChild(i).GetComponent<TextMesh>().text = transform.GetComponent<TextMesh>().text;
		}
	}

	public void SetTextColor(Color color)
	{
		m_pTextColor = color;
		transform.GetComponent<TextMesh>().color = m_pTextColor;
	}

	public void SetOutLineColor(Color color)
	{	
		m_pOutTextColor = color;
        for (int i = 0; i < transform.childCount; ++i)
		{
			transform.GetChild(i).GetComponent<TextMesh>().color = m_pOutTextColor;
		}
	}

	public Color GetTextColor()
	{
		return m_pTextColor;
	}

	public Color GetOutTextColor()
	{
		return m_pOutTextColor;
	}

}
