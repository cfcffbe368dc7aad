/*
 * Runs the timed defuse minigame on one hex. _dismantle resets the session and randomly activates
 * one, two or all three Dismantle_element bars, allowing 3 seconds per bar. Each player press goes
 * to _dismantle_single, which stops the next bar in order and settles the result after the last
 * bar. Update checks the clock every frame and settles a timeout the same way. _game_dismantle
 * writes the result to the hex, raises the shared Handle_speed_rate, hides this panel and uncovers
 * the hex.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Dismantle_control : MonoBehaviour
{
    /// <summary>
    /// 当前拆除小元素的索引
    /// </summary>
    private int index_q;
    /// <summary>
    /// 当前拆除对象
    /// </summary>
    public Hex_data Hex_Data_current;
    /// <summary>
    /// 拆除开始
    /// </summary>
    public float start_time;
    /// <summary>
    /// 是否开始计时
    /// </summary>
    public bool is_timing;
    /// <summary>
    /// 拆除限制时间
    /// </summary>
    public float limit_time;
    /// <summary>
    /// 显示拆除剩余时间
    /// </summary>
    public Text Limit_time_text;
    /// <summary>
    /// 拆除小元素×3，长度=3
    /// </summary>
    public Dismantle_element[] Dismantle_elements_this = new Dismantle_element[3];
    /// <summary>
    /// 拆除小元素存储
    /// </summary>
    private List<Dismantle_element> DE_current = new List<Dismantle_element>();
    /// <summary>
    /// 成功
    /// </summary>
    public bool success = true;
    /// <summary>
    /// 拆除
    /// </summary>
    /// <param name="in_hex_Data">拆除目标格子</param>
    public void _dismantle(Hex_data in_hex_Data)
    {
        //清除拆除元素存储，重置拆除状态，开始计时，赋值当前拆除格子
        DE_current.Clear();
        index_q = 0;
        // success starts true and is only ever cleared, so one failed bar fails the whole defuse.
        success = true;
        is_timing = true;
        start_time = Time.time;
        Hex_Data_current = in_hex_Data;

        //所有拆除小元素不显示
        for (int i = 0; i < Dismantle_elements_this.Length; i++)
        {
            Dismantle_elements_this[i].gameObject.SetActive(false);
        }

        //随机拆除类型
        switch (Random.Range(0, 3))
        {
            // Random.Range with int bounds excludes 3, so the three cases are equally likely:
            // middle bar only, the outer two, or all three.
            case 0:
                {
                    //添加1，显示1，下同
                    DE_current.Add(Dismantle_elements_this[1]);
                    Dismantle_elements_this[1].gameObject.SetActive(true);
                    break;
                }
            case 1:
                {
                    DE_current.Add(Dismantle_elements_this[0]); DE_current.Add(Dismantle_elements_this[2]);
                    Dismantle_elements_this[0].gameObject.SetActive(true); Dismantle_elements_this[2].gameObject.SetActive(true);
                    break;
                }
            case 2:
                {
                    DE_current.Add(Dismantle_elements_this[0]); DE_current.Add(Dismantle_elements_this[1]); DE_current.Add(Dismantle_elements_this[2]);
                    Dismantle_elements_this[0].gameObject.SetActive(true); Dismantle_elements_this[1].gameObject.SetActive(true); Dismantle_elements_this[2].gameObject.SetActive(true);
                    break;
                }
        }
        //动态更改限制时间
        limit_time = DE_current.Count * 3;

        //重置拆除小元素状态
        for (int i = 0; i < DE_current.Count; i++)
        {
            // Each active bar returns its handle to the top and restarts it; limit_time was just
            // set to 3 s per bar, for example 9 s for case 2.
            DE_current[i]._set_dismantle_initialize();
        }
    }
    /// <summary>
    /// 拆除单个拆除小元素
    /// </summary>
    public void _dismantle_single()
    {
        //当当前拆除的小元素序列比拆除小元素存储少时，执行单次拆除小元素函数，索引值+1，
        if (index_q <= DE_current.Count - 1)
        {
            //最后一个拆除小元素拆除后结束
            DE_current[index_q]._dismantle_this();
            // Only the press on the last bar ends the session.
            if (index_q == DE_current.Count - 1)
            {
                //所有拆除小元素都成功时，拆除成功
                for (int i = 0; i < DE_current.Count; i++)
                {
                    if (DE_current[i].is_success == false)
                    {
                        success = false;
                    }
                }
                //拆除结束
                _game_dismantle();
            }
            // Moves past the last index after the final press, so extra presses are ignored until
            // the next _dismantle.
            index_q++;
        }
    }
    /// <summary>
    /// 拆除结果逻辑包裹，与上一个函数中的拆除结束共用
    /// </summary>
    public void _game_dismantle()
    {
        //当前格子拆除成功与不成功的结果
        if (success == true)
        {
            Hex_Data_current.is_dismantled = true;
        }
        else
            Hex_Data_current.is_dismantled = false;
        //每次拆除后提高拆除难度，最多130%
        Hex_Data_current.Play_stage_control_this.Handle_speed_rate += 0.05f;
        // For example, 1.28 becomes 1.33 and is clamped to 1.3; the rate also speeds up the
        // handles and shortens the time limit.
        if (Hex_Data_current.Play_stage_control_this.Handle_speed_rate > 1.3f)
        {
            Hex_Data_current.Play_stage_control_this.Handle_speed_rate = 1.3f;
        }
        //把当前gameobject隐藏
        gameObject.SetActive(false);
        //调用当前格子揭露函数，揭露。
        Hex_Data_current.Hex_Element_this._uncover();
    }
    /// <summary>
    /// 拆除时间限制，客户端自行计算，由timing控制
    /// </summary>
    public void _time_caculate()
    {
        //剩余时间=限制时间/难度加速，
        float real_time_remain = limit_time / Hex_Data_current.Play_stage_control_this.Handle_speed_rate;
        //当前拆除计时中
        if (is_timing)
        {
            //剩余时间=限制时间-(当前时间-开始时间)
            float _time = real_time_remain - (Time.time - start_time);
            //当剩余时间大于0时继续计时
            if (_time > 0)
            {
                //显示剩余时间
                Limit_time_text.gameObject.SetActive(true);
                // The limit is divided by the speed rate, so 6 s at rate 1.2 allows 5 s; the
                // remaining time is shown with two decimals, as in 3.47 s.
                Limit_time_text.text = _time.ToString("f2") + " s";
            }
            else
            {
                //否则超时，有未成功的拆除小元素时拆除失败，拆除结束
                for (int i = 0; i < DE_current.Count; i++)
                {
                    // Bars never stopped still hold is_success false from initialization, so a
                    // timeout with any bar left fails.
                    if (DE_current[i].is_success == false)
                    {
                        success = false;
                    }
                }
                _game_dismantle();
                //当前拆除停止计时
                is_timing = false;
                // Still runs after _game_dismantle hides the panel, so the timer and its text are
                // switched off.
                Limit_time_text.gameObject.SetActive(false);
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        //为了拆除方便，此处的Dismantle_Control_this指向本身
        for (int i = 0; i < Dismantle_elements_this.Length; i++)
        {
            // Gives each bar the back-reference it uses to reach the current hex's
            // Handle_speed_rate.
            Dismantle_elements_this[i].Dismantle_Control_this = this;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Update stops while the panel is hidden, so the clock only runs during a session.
        _time_caculate();
    }
}
