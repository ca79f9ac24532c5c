using UnityEngine;
using ChemiJson;

/// <summary>
/// The dialogs every scene holds: the Ok, OkCancel and ImgOk panels over a black backdrop, and the
/// loading panel. The scene controllers open them through here; each dialog closes itself.
/// </summary>
public class UI_FeedbackPanel : MonoBehaviour
{
    public GameObject m_pBlackBack;
    public GameObject m_pOkPanel;
    public GameObject m_pOkCancelPanel;
    public GameObject m_pImgOkPanel;
    public GameObject m_pLoadingPanel;
    public GameObject m_pStarterPackagePanel;

    // Set by the lobby while a purchase from the starter-package popup runs.
    public bool isStaterPackBuying;

    public void OpenOkPanel(string str, UI_Ok.State state)
    {
        m_pBlackBack.SetActive(true);
        m_pOkPanel.GetComponent<UI_Ok>().Show(str, state);
    }

    public void OpenOkCancelPanel(string str, UI_OkCancel.State state, bool isImg, JsonObjectCollection data)
    {
        m_pBlackBack.SetActive(true);
        m_pOkCancelPanel.GetComponent<UI_OkCancel>().Show(str, state, isImg, data);
    }

    public void OpenImgOkPanel(string title, string text, string imgName, UI_ImgOk.State state)
    {
        m_pBlackBack.SetActive(true);
        m_pImgOkPanel.GetComponent<UI_ImgOk>().Show(title, text, imgName, state);
    }

    public void OpenLoadingPanel(string str)
    {
        m_pLoadingPanel.SetActive(true);
        m_pLoadingPanel.transform.Find("Label").GetComponent<UILabel>().text = str;
    }

    public void CloseLoadingPanel()
    {
        m_pLoadingPanel.SetActive(false);
    }

    public void CloseStarerPackage()
    {
        isStaterPackBuying = false;
        m_pStarterPackagePanel.SetActive(false);
        BlackBackUpdate();
    }

    // A dialog closes itself here; the backdrop stays while another dialog is still open.
    public void ClosePanel(GameObject panel)
    {
        panel.SetActive(false);
        BlackBackUpdate();
    }

    private void BlackBackUpdate()
    {
        bool isOpen = false;

        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;

            if (child != m_pBlackBack && child != m_pLoadingPanel && child.activeSelf)
            {
                isOpen = true;
                break;
            }
        }

        m_pBlackBack.SetActive(isOpen);
    }
}
