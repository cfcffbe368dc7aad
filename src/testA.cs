/*
 * Logs a fixed message each time dosomething is called.
 */
using UnityEngine;

public class testA : MonoBehaviour
{
    public void dosomething()
    {
        Debug.Log("testA.cs has done");
    }
}
