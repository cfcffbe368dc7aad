using UnityEngine;

public class Position_equal : MonoBehaviour
{
    [Tooltip("指定对象")]
    public Transform Aim_transform;
    [Tooltip("是否是本地坐标")]
    public bool is_localpos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (is_localpos)
        {
            transform.localPosition = Aim_transform.localPosition;
        }
    }
}
