using UnityEngine;

/// <summary>
/// The buff box the unit meets on a stage. The run waits while it is open: its buff pack is bought
/// with ruby (the buff cube) or by watching an ad, or the box is left.
/// </summary>
public class PlayScene_AdBox : MonoBehaviour
{
    public PlayScene_Controller m_pPlayScene;

    public int m_iAdBuffPackId;

    public void OpenBox(int buffPackId)
    {
        m_iAdBuffPackId = buffPackId;

        gameObject.SetActive(true);
        transform.Find("PriceLabel").GetComponent<UILabel>().text = GlobalManager.GetInst().GetConstValue("INGAME_BUFF_MACHINE_RUBY");
    }

    public void CloseBox()
    {
        gameObject.SetActive(false);
    }

    public void BuffCubeBtn()
    {
        m_pPlayScene.m_pPlayWebRequest.InGameBuffCube();
    }

    public void AdBtn()
    {
        AdManager.Instance.PlayAd(AdManager.State.AdBox);
    }

    public void CloseBtn()
    {
        m_pPlayScene.CloseAdBox();
    }
}
