/*
 * One defuse bar: a handle bounces between the bar's ends, and the player tries to stop it inside
 * a randomly placed Mid band, with Top and Bottom filling the bar above and below the band. Start
 * lays out the bands and starts the handle. FixedUpdate moves the handle each physics step by
 * y_speed times the shared Handle_speed_rate, and _dismantle_this stops it and decides the
 * outcome. Stopping inside Mid is always a success; outside it, success is a random draw whose
 * chance falls linearly with the distance into Top or Bottom.
 */
using UnityEngine;

/// <summary>
/// Mid's center is random but kept a Mid half-height plus 400 from each end. For example, a 2000
/// bar with a 200 Mid gives a range of -500 to 500, and Mid at 100 makes Top 800 and Bottom 1000,
/// so Top, Mid and Bottom add up to 2000.
/// </summary>
public class Dismantle_element : MonoBehaviour
{
    /// <summary>
    /// 拆除条，分为上中下三份
    /// </summary>
    public RectTransform Top, Mid, Bottom;
    /// <summary>
    /// 控制器上下滑动
    /// </summary>
    public RectTransform Handle;
    /// <summary>
    /// 拆除条背景
    /// </summary>
    public RectTransform Can;
    /// <summary>
    /// 拆除控制器
    /// </summary>
    public Dismantle_control Dismantle_Control_this;
    /// <summary>
    /// 拆除条高
    /// </summary>
    private float can_high;
    /// <summary>
    /// 拆除成功
    /// </summary>
    public bool is_success;
    /// <summary>
    /// y轴速度
    /// </summary>
    public float y_speed;
    /// <summary>
    /// y轴速度原始值
    /// </summary>
    private float y_speed_s;
    /// <summary>
    /// 启动开关
    /// </summary>
    public bool start;
    /// <summary>
    /// 设置上中下，mid随机
    /// </summary>
    public void _set_three_rect()
    {
        //拆除条高度等于背景高度
        can_high = Can.rect.height;
        //随机中心点位置，从上到下应该是top，mid，bottom，因为原点是中心点，在上方为+值，所以这里-高度/2+中间条高度/2是下限，+高度/2-中间条高度/2是上限
        Mid.transform.localPosition = new Vector3(0, Random.Range(-can_high / 2 + Mid.rect.height / 2 + 400, can_high / 2 - Mid.rect.height / 2 - 400), 0);
        //middle为中点，top位置=middle上移mid的h/2,bottom为中点-mid的h/2
        Top.transform.localPosition = Mid.transform.localPosition + new Vector3(0, Mid.rect.height / 2, 0);
        //原理如上
        Bottom.transform.localPosition = Mid.transform.localPosition - new Vector3(0, Mid.rect.height / 2, 0);
        //top的尺寸等于背景高/2-mid的h/2-mid的y位置，长度
        Top.sizeDelta = new Vector2(Top.sizeDelta.x, can_high / 2 - Mid.rect.height / 2 - Mid.transform.localPosition.y);
        //bottom的尺寸等于背景高/2-mid的h/2+mid的y位置，长度
        Bottom.sizeDelta = new Vector2(Top.sizeDelta.x, can_high / 2 - Mid.rect.height / 2 + Mid.transform.localPosition.y);
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void _set_dismantle_initialize()
    {
        //handle的y位置是背景高度/2（也就是上边值）-其高度/2，其值与top所处的ui位置对应
        Handle.transform.localPosition = new Vector3(0, can_high / 2 - Handle.rect.height / 2, 0);
        //拆除成功标记为否
        is_success = false;
        //y轴速度原始值=500-1000随机*1/时间cell
        y_speed_s = Random.Range(500f, 1000f) / (1f / Time.fixedDeltaTime);
        //开始移动
        start = true;
        //y轴速度=-速度原始值，一开始是下落
        y_speed = -y_speed_s;
    }
    /// <summary>
    /// 控制器移动
    /// </summary>
    public void _handle_move()
    {
        //开始标记开闭
        if (start)
        {
            //当前y位置高于背景图的1/2时
            if (Handle.transform.localPosition.y > can_high / 2)
            {
                //速度为-速度原始值，下落
                y_speed = -y_speed_s;
            }
            //当前y位置小于背景图的-1/2时
            if (Handle.transform.localPosition.y < -can_high / 2)
            {
                //速度为速度原始值，上升
                y_speed = y_speed_s;
            }
            //控制器本身y位置增加速度*拆除速度倍数
            Handle.transform.localPosition += new Vector3(0, y_speed * Dismantle_Control_this.Hex_Data_current.Play_stage_control_this.Handle_speed_rate, 0);
        }
        else
        {
            // A stopped handle stays in place.
            Handle.transform.localPosition += new Vector3(0, 0, 0);
        }
    }
    /// <summary>
    /// 拆除函数
    /// </summary>
    public void _dismantle_this()
    {
        //y轴速度归零
        y_speed_s = 0;
        //y轴速度属性归零
        y_speed = y_speed_s;
        //开启关闭
        start = false;
        //当前控制器的y位置小于mid的上边
        if (Handle.transform.localPosition.y < Mid.transform.localPosition.y + Mid.rect.height / 2)
        {
            //当前控制器y位置大于mid的下边
            if (Handle.transform.localPosition.y > Mid.transform.localPosition.y - Mid.rect.height / 2)
            {
                //成功拆除
                is_success = true;
                // A handle strictly inside the band returns here, skipping the random draws below.
                return;
            }
        }
        //当前控制器y位置大于等于mid的上边
        if (Handle.transform.localPosition.y >= Mid.transform.localPosition.y + Mid.rect.height / 2)
        {
            //换算成比例
            float rateder = 1 - (Handle.transform.localPosition.y - (Mid.transform.localPosition.y + Mid.rect.height / 2)) / Top.rect.height;
            //获取0-1随机值
            float random = Random.value;
            //当控制器距离mid越远，比例越小，随机失败概率越大
            if (random > 0 && random < rateder)
            {
                // For example, a Top height of 800 and a handle 200 above Mid's top give a 0.75
                // bound, roughly a 75% chance; a handle beyond the far end gives a negative bound
                // and always fails.
                is_success = true;
            }
            else
            {
                is_success = false;
            }
        }
        else if (Handle.transform.localPosition.y <= Mid.transform.localPosition.y - Mid.rect.height / 2)
        {
            //思路同上
            float rateder = 1f - (Mid.transform.localPosition.y - Mid.rect.height / 2 - Handle.transform.localPosition.y) / Bottom.rect.height;
            // Same rule below the band, measured from Mid's lower edge in units of Bottom's
            // height.
            float random = Random.value;
            if (random > 0 && random < rateder)
            {
                is_success = true;
            }
            else
            {
                is_success = false;
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        //初始区域设置
        _set_three_rect();
        //初始化
        _set_dismantle_initialize();
    }
    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Speed was set as 500 to 1000 times Time.fixedDeltaTime, so it is per physics step; at 0.02 s
    /// that is 10 to 20 units per step before the rate multiplier. The handle only reverses once
    /// its center passes an end, so it can overshoot by up to one step.
    /// </summary>
    private void FixedUpdate()
    {
        //控制器移动
        _handle_move();
    }
}
