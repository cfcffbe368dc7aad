/*
 * Slides this object back and forth between evenly spaced positions. Every switch_time seconds,
 * _tips_switch moves index one step, bouncing at 0 and index_max-1, and computes a target and a
 * per-step velocity. FixedUpdate applies that velocity until the target is reached or the game is
 * over. index_max counts the managed objects active at Start.
 */
using UnityEngine;

public class Tips_switch : MonoBehaviour
{
    [Tooltip("此物体管理的物体")]
    public GameObject[] GBs_for_switch;
    public int index_max = 0;
    [Tooltip("每次切换的时间")]
    public float switch_time;
    [Tooltip("物体切换时的每次运动的实际距离")]
    public float switch_distance;
    [Tooltip("物体切换时的每次运动的速度，初始化时为变量移动普段做准备，不要在编辑器修改该值")]
    public Vector3 switch_speed;
    [Tooltip("选择物体的移动方向")]
    public bool is_horizontal_switch;
    public Vector3 aim_position;
    public Vector3 start_position;
    public int index;
    private bool is_ahead = true;
    public void _tips_switch()
    {
        if (is_ahead)
        {
            index++;
            // With 3 active objects, index runs 1, 2, 1, 0, 1 and so on. The immediate first call
            // already increments, so the first move goes to position 1.
            if (index >= index_max-1)
            {
                index = index_max-1;
                is_ahead = false;
            }
        }
        else
        {
            index--;
            if (index <= 0)
            {
                index = 0;
                is_ahead = true;
            }
        }

        if (is_horizontal_switch)
        {
            aim_position =start_position+new Vector3(switch_distance * index, 0, 0);
        }
        else
        {
            aim_position = start_position+new Vector3(0, switch_distance * index, 0);

        }
        // Splits the gap into 0.2 s worth of fixed steps; with fixedDeltaTime 0.02 that is 10
        // steps.
        switch_speed = (aim_position - transform.localPosition) / (0.2f * (1 / Time.fixedDeltaTime));
    }
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < GBs_for_switch.Length; i++)
        {
            if (GBs_for_switch[i].activeInHierarchy)
            {
                index_max++;
            }
        }
        InvokeRepeating("_tips_switch", 0, switch_time);



    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void FixedUpdate()
    {
        if (!Game_manager.game_over)
        {
            if ((aim_position - transform.localPosition).magnitude > 0.01f)
            {
                transform.localPosition += switch_speed;
            }
            else
            {
                transform.localPosition = aim_position;
            }
        }
    }
}
