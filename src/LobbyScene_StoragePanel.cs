/*
 * Rebuilds the lobby storage list from StorageManager each time the panel opens. On close, it
 * either sends the pending storage deletions or simply hides the panel.
 */
using UnityEngine;

public class LobbyScene_StoragePanel : MonoBehaviour {
    /// <summary>
    /// Set by OpenPanel, which ClosePanel relies on.
    /// </summary>
    LobbyScene_Controller m_pLobbyScene;

    public UITable m_pStorageListTable;
    public GameObject m_pStorageContent;

    public void OpenPanel()
    {
        m_pLobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();

        // Clears the controller's new-item state for storage when the panel opens.
        m_pLobbyScene.StorageNewUpdate(false);
        
        

        gameObject.SetActive(true);

        // 보관 갯수 갱신
        StorageManager.GetInst().m_iOldStorageCount = StorageManager.GetInst().m_iNowStorageCount;

        
        // The first child is destroyed as many times as there were children. DestroyImmediate
        // removes it at once, so index 0 holds the next child on each pass.
        for (int i = m_pStorageListTable.transform.childCount, j = 0; j < i; ++j)
        {
            Transform tr = m_pStorageListTable.transform.GetChild(0);
            DestroyImmediate(tr.gameObject);
        }

        for (int i = 0, size = StorageManager.GetInst().m_lStorageDataList.Count; i < size; i++)
        {
            GameObject tmpObj = NGUITools.AddChild(m_pStorageListTable.gameObject, m_pStorageContent);
            tmpObj.GetComponent<LobbyScene_StorageContent>().Init(StorageManager.GetInst().m_lStorageDataList[i]);
        }
        // The table is repositioned after all rows are added, and the scroll view is reset to the
        // top.
        m_pStorageListTable.GetComponent<UITable>().Reposition();
        m_pStorageListTable.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0f, 0f, false);
	}

    public void ClosePanel()
    {
        // When deletions are pending, the panel and backdrop stay visible here and only the
        // StorageDelete request is sent.
        if (StorageManager.GetInst().m_lDeleteStorageIdList.Count != 0)
        {
            m_pLobbyScene.m_pLobbyWebRequest.StorageDelete(StorageManager.GetInst().m_lDeleteStorageIdList);
        }
        else 
        {
            m_pLobbyScene.m_pBlackBG.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
