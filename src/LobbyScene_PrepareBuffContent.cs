using UnityEngine;
using DG.Tweening;
using ChemiJson;

/// <summary>
/// A prepare buff of the exploration preparation: its icon, how many the player has, whether it is
/// chosen for the next exploration, and the "+n" that floats up when some are gained.
/// </summary>
public class LobbyScene_PrepareBuffContent : MonoBehaviour
{
    public BuffManager.PrepareBuff m_pPrepareBuff;

    Sequence m_pEffectSeq = null;

    public void Init(BuffManager.PrepareBuff prepareBuff)
    {
        m_pPrepareBuff = prepareBuff;
        transform.Find("Icon").GetComponent<UISprite>().spriteName = PublicFunction.GetIconName((int)RewardManager.Type.PrepareBuff, prepareBuff.m_iId);
        transform.Find("GetEffect").gameObject.SetActive(false);
        CountUpdate();
    }

    // Counts again from BuffManager; a buff that ran out is no longer chosen.
    public void CountUpdate()
    {
        BuffManager.PrepareBuff prepareBuff = BuffManager.GetInst().GetPrepareBuffData(m_pPrepareBuff.m_iId);
        if (prepareBuff != null)
        {
            m_pPrepareBuff = prepareBuff;
        }
        transform.Find("Count").GetComponent<UILabel>().text = m_pPrepareBuff.m_iCount.ToString();
        if (m_pPrepareBuff.m_iCount <= 0)
        {
            BuffManager.GetInst().m_lSelectPrepareBuffIds.Remove(m_pPrepareBuff.m_iId);
        }
        transform.Find("Select").gameObject.SetActive(BuffManager.GetInst().m_lSelectPrepareBuffIds.Contains(m_pPrepareBuff.m_iId));
    }

    public void SelectBtn()
    {
        if (BuffManager.GetInst().m_lSelectPrepareBuffIds.Contains(m_pPrepareBuff.m_iId))
        {
            BuffManager.GetInst().m_lSelectPrepareBuffIds.Remove(m_pPrepareBuff.m_iId);
        }
        else if (m_pPrepareBuff.m_iCount > 0)
        {
            BuffManager.GetInst().m_lSelectPrepareBuffIds.Add(m_pPrepareBuff.m_iId);
        }
        CountUpdate();
    }

    // Watching an ad gives some of this buff.
    public void AdBtn()
    {
        JsonObjectCollection data = new JsonObjectCollection();
        data.Add(new JsonNumericValue("id", m_pPrepareBuff.m_iId));
        AdManager.Instance.PlayAd(AdManager.State.VideoPrepare, data);
    }

    public void GetEffect(int value)
    {
        Transform effect = transform.Find("GetEffect");
        if (m_pEffectSeq != null)
        {
            m_pEffectSeq.Kill();
        }
        effect.gameObject.SetActive(true);
        effect.GetComponent<UILabel>().text = "+" + value;
        effect.localPosition = new Vector3(0f, 0f, 0f);
        m_pEffectSeq = DOTween.Sequence();
        m_pEffectSeq.Append(effect.DOLocalMoveY(50f, 0.8f));
        m_pEffectSeq.AppendCallback(delegate ()
        {
            effect.gameObject.SetActive(false);
            m_pEffectSeq = null;
        });
        m_pEffectSeq.Play();
    }
}
