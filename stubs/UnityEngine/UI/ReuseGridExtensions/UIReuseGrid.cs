// Stands in for the UIReuseGrid plug-in (UnityEngine.UI.ReuseGridExtensions): a list view over DataList.
// Here every item gets a cell of its own (a copy of m_cell under the grid, reused when the list shrinks
// and grows again), told its item by SendMessage("UpdateData", item); items deriving from
// UIReuseScrollViewCellItem know their Index in DataList. Cells are refreshed when a change is made
// with isRefresh, or by UpdateAllCellData.
using System.Collections.Generic;

namespace UnityEngine.UI.ReuseGridExtensions
{
    public class UIReuseGrid : MonoBehaviour
    {
        public GameObject m_cell;
        public List<object> DataList = new List<object>();

        private readonly List<GameObject> m_lCells = new List<GameObject>();

        public void AddItem(object data, bool isRefresh)
        {
            DataList.Add(data);
            Reindex();
            if (isRefresh)
            {
                UpdateAllCellData();
            }
        }

        public void RemoveItem(object data, bool isRefresh)
        {
            DataList.Remove(data);
            Reindex();
            if (isRefresh)
            {
                UpdateAllCellData();
            }
        }

        public void ClearItem(bool isRefresh)
        {
            DataList.Clear();
            if (isRefresh)
            {
                UpdateAllCellData();
            }
        }

        // The item at index, or null outside the list.
        public object GetCellData(int index)
        {
            if (index < 0 || index >= DataList.Count)
            {
                return null;
            }
            return DataList[index];
        }

        public void UpdateAllCellData()
        {
            Reindex();
            m_lCells.RemoveAll(cell => cell == null);
            while (m_lCells.Count < DataList.Count)
            {
                GameObject cell = Object.Instantiate(m_cell, transform);
                m_lCells.Add(cell);
            }
            for (int i = 0; i < m_lCells.Count; i++)
            {
                if (i < DataList.Count)
                {
                    m_lCells[i].SetActive(true);
                    m_lCells[i].SendMessage("UpdateData", DataList[i]);
                }
                else
                {
                    m_lCells[i].SetActive(false);
                }
            }
        }

        private void Reindex()
        {
            for (int i = 0; i < DataList.Count; i++)
            {
                UIReuseScrollViewCellItem item = DataList[i] as UIReuseScrollViewCellItem;
                if (item != null)
                {
                    item.Index = i;
                }
            }
        }
    }
}
