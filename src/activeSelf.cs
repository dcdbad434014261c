using UnityEngine;

public class activeSelf : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void activeForTime(float delayTime)
    {
        gameObject.SetActive(true);
        Invoke("disActive",delayTime);
    }

    private void disActive()
    {
        gameObject.SetActive(false);
    }
}
