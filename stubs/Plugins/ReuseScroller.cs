// Stand-in for the ReuseScroller asset (a scroll view showing a cell per data item): the
// controller clones its template child "cell" (kept inactive) once per item, as rows row0, row1...
using System.Collections.Generic;
using UnityEngine;

namespace ReuseScroller
{
    public abstract class BaseController<T> : MonoBehaviour
    {
        private readonly List<GameObject> m_cells = new List<GameObject>();

        protected abstract void UpdateCell(GameObject cell, T data);

        protected void ReloadData(List<T> cellData)
        {
            GameObject template = transform.Find("cell").gameObject;
            template.SetActive(false);
            foreach (GameObject cell in m_cells) Destroy(cell);
            m_cells.Clear();
            for (int i = 0; i < cellData.Count; i++)
            {
                GameObject cell = Instantiate(template, transform);
                cell.name = "row" + i;
                cell.SetActive(true);
                m_cells.Add(cell);
                UpdateCell(cell, cellData[i]);
            }
        }
    }
}
