using UnityEngine;

public class destroySelf : MonoBehaviour
{
    public float delayTime = 1.0f;

    // Use this for initialization
    void Start()
    {
        Invoke("destorySelf", delayTime);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void destorySelf()
    {
        Destroy(gameObject);
    }
}
