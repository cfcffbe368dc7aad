/*
 * Start and Update have empty bodies, so the component adds no behavior.
 */
using UnityEngine;

public class Audio_single : MonoBehaviour
{
    public void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
