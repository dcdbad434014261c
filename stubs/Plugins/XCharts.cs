// Stand-in for the XCharts plugin's LineChart component: keeps the data of its series.
using System.Collections.Generic;
using UnityEngine;

namespace XCharts
{
    public class LineChart : MonoBehaviour
    {
        public List<List<double>> series = new List<List<double>>();

        public void ClearData() { foreach (var serie in series) serie.Clear(); }

        public void AddData(int serieIndex, double data)
        {
            while (series.Count <= serieIndex) series.Add(new List<double>());
            series[serieIndex].Add(data);
        }
    }
}
