/*
 * Shows one active buff in the in-game buff list. Init picks the debuff or normal background and
 * the icon, and Update refreshes the slider every frame to m_fNowConsumeValue divided by
 * m_iConsumeValue, so 3 of 12 gives 0.25.
 */
using UnityEngine;

public class PlayScene_BuffListContent : MonoBehaviour
{
    private Buff m_pBuff;

    public UISlider m_pSlider;

	public void Init(Buff buff)
    {
        m_pBuff = buff;

        if (m_pBuff.m_pBuffData.m_isDebuff)
        {
            GetComponent<UISprite>().spriteName = "ingame_item_bg_d";
        }
        else
        {
            GetComponent<UISprite>().spriteName = "ingame_item_bg";
        }

        ValueUpdate();
        SliderUpdate();
    }

    public void SliderUpdate()
    {
        transform.Find("Sprite").GetComponent<UISprite>().spriteName = "ingame_buff_item_" + m_pBuff.m_pBuffData.m_strResName;
    }

    public void ValueUpdate()
    {
        m_pSlider.value = m_pBuff.m_fNowConsumeValue / m_pBuff.m_iConsumeValue;
    }

    private void Update()
    {
        ValueUpdate();
    }
}
