using UnityEngine;
using UnityEngine.UI;

public class Hex_copy_behv : MonoBehaviour
{
        public float destroy_delay_time;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void FixedUpdate()
        {
                
        }
}
