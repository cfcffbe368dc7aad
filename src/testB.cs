using UnityEngine;

public class testB : MonoBehaviour
{
    public testA other;
    // Update is called once per frame
    void Update()
    {
        other.dosomething();
    }
}
