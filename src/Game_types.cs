#region 枚举类型
/// <summary>
/// 挖掘结果
/// </summary>
public enum Mine_dismantle_state { nai, nope, success, unsuccess }
/// <summary>
/// 翻盖方式
/// </summary>
public enum Hex_order { uncover, mark, dismantle, use }

public enum Hex_cover { Main_covered, uncovered, Main_covered_marked }
/// <summary>
/// 状态码
/// </summary>
public enum Hex_state_cover { normal, marked }
/// <summary>
/// 翻开之后的状态
/// </summary>
public enum Hex_state_discover
{
    /// <summary>
    /// 未知
    /// </summary>
    nai,

    /// <summary>
    /// 矿区
    /// </summary>
    Main_mine,

    /// <summary>
    /// 矿区被拆除
    /// </summary>
    Main_mine_dismantled,

    /// <summary>
    /// 矿口
    /// </summary>
    Main_entry,

    /// <summary>
    /// 被工具拆除
    /// </summary>
    Main_dismantle,

    /// <summary>
    /// 被爆炸影响
    /// </summary>
    Main_bomb_do,

    /// <summary>
    /// 被自己爆炸引用
    /// </summary>
    Main_bomb,

    /// <summary>
    /// 爆炸发生来自d0方向
    /// </summary>
    Main_bomb_d0,

    /// <summary>
    /// 爆炸发生来自d60方向
    /// </summary>
    Main_bomb_d60,

    /// <summary>
    /// 爆炸发生来自d120方向
    /// </summary>
    Main_bomb_d120,

    /// <summary>
    /// 爆炸发生来自d180方向
    /// </summary>
    Main_bomb_d180,

    /// <summary>
    /// 爆炸发生来自d240方向
    /// </summary>
    Main_bomb_d240,

    /// <summary>
    /// 爆炸发生来自d300方向
    /// </summary>
    Main_bomb_d300,

    /// <summary>
    /// 爆炸发生来自中心
    /// </summary>
    Main_bomb_8,

    /// <summary>
    /// 巧克力
    /// </summary>
    Main_choco,

    /// <summary>
    /// 人影
    /// </summary>
    Main_man,

    /// <summary>
    /// 方块被挖掘玩家死亡
    /// </summary>
    Main_man_dead,

    /// <summary>
    /// 计时开始
    /// </summary>
    Main_time
}
/// <summary>
/// 挖掘进度
/// </summary>
public enum Mine_count_round { Main_num0, Main_num1, Main_num2, Main_num3, Main_num4, Main_num5, Main_num6 }

public enum C_state
{
    idle,
    walk,
    run,
    jump
}

public enum Game_mode
{
    Traditional,
    Challenge,
    New_play
}

public enum Texture_style { brief_light, brief_dark }

public enum Use_sound { YES, NO }
public enum Use_music { YES, NO }
public enum Use_ani { YES, NO }
public enum View_control_mode
{
    Slide_screen, Handle_right_bottom, Handle_right_mid, Handle_right_top, Handle_left_bottom, Handle_left_mid, Handle_left_top
}
public enum New_player { YES, NO }

public enum Show_thanks_list { Yes, No}

public enum Game_language
{
    Chinese,
    English,
    Japanese,
    Russian
}
public enum Game_result { lose, win, end }
public enum My_click_data
{
    data_handle_control,
    data_style,
    data_use_ani,
    data_use_sound,
    data_use_music,
    data_new_player_intro,
    data_language,
    data_show_thanks
}
#endregion
#region 结构体
[System.Serializable]
public struct Tune_Track
{
    public int[] values;
}
#endregion
