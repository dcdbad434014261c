using System.Collections.Generic;
using UnityEngine;

public class Vertex : MonoBehaviour
{
    private List<StickSlot> m_stickList = new List<StickSlot>();
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
