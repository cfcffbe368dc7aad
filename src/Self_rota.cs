using UnityEngine;

public class Self_rota : MonoBehaviour
{
    [Tooltip("每秒自转速度")]
    public float rota_per_second;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.localEulerAngles += new Vector3(0, 0, rota_per_second * Time.deltaTime);
    }
}
