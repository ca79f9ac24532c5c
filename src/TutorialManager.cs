using UnityEngine;

/// <summary>
/// The tutorial. While it runs (isEnable) the lobby and play scene keep their guides and events
/// out of its way. Each step shows its pages: a Tutorial_PagePanel prefab at
/// Resources "Tutorial/Step<n>"; paging past a step's last page moves to the next step, and the
/// tutorial ends after the last step that has pages.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    private static TutorialManager m_Instance = null;
    public static TutorialManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject pObj = new GameObject("TutorialManager");
                m_Instance = pObj.AddComponent<TutorialManager>();
            }
            return m_Instance;
        }
    }

    public bool isEnable;
    public int m_iStep;

    private GameObject m_pStepObj;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        m_Instance = this;
    }

    public void StartTutorial()
    {
        isEnable = true;
        m_iStep = 1;
        ShowStep();
    }

    public void NextStep()
    {
        if (!isEnable)
            return;

        m_iStep++;
        ShowStep();
    }

    /// <summary>
    /// Ends the tutorial at once (the server has recorded it as done or skipped).
    /// </summary>
    public void SkipTutorial()
    {
        if (m_pStepObj != null)
            DestroyImmediate(m_pStepObj);
        m_pStepObj = null;

        isEnable = false;
        m_iStep = 0;
        PlayerManager.GetInst().m_isClearTutorial = true;
    }

    private void ShowStep()
    {
        GameObject prefab = Resources.Load<GameObject>("Tutorial/Step" + m_iStep);
        if (prefab == null)
        {
            isEnable = false;
            m_iStep = 0;
            m_pStepObj = null;
            return;
        }

        m_pStepObj = (GameObject)Instantiate(prefab);
        Tutorial_PagePanel pagePanel = m_pStepObj.GetComponent<Tutorial_PagePanel>();
        if (pagePanel != null)
            pagePanel.OpenPanel();
    }
}
