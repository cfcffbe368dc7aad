/*
 * Drives one hexagonal minesweeper cell on screen: it turns the cell's Hex_data into a sprite,
 * routes taps to single- or double-click actions, and carries out uncovering, flagging, item
 * pickups and the scale-in and scale-out animations. _set_sprite is the hub. It picks the image
 * from the data and rebinds the click delegates, so every state change ends by calling it.
 * Play_stage_control does the board-wide work, such as spreading to neighbours, scoring and
 * game-over. _set_mine_order rebuilds the list of orders that the menu shows for this cell.
 * Animation runs in FixedUpdate, driven by two flags and a child copy of the image created in
 * Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class Hex_element : MonoBehaviour
{
    public Hex_data Hex_Data_this;//单个Hex数据文件
    Image image_this;//Hex图片
    Transform Ori_transform;

    Vector3 ori_scale;

    /// <summary>
    /// Multiplies Game_manager.ani_time to give the delay before the cell starts growing in Start.
    /// </summary>
    public float ani_time_plex;//动画进度倍率的倍数
    /// <summary>
    /// Prefab instantiated as a child in Start; it shrinks over the freshly set sprite so the old
    /// image appears to close away.
    /// </summary>
    public GameObject Hex_image_copy;//Hex图像复制（用于添加缩放动画）
    GameObject clone;//复制体

    bool self_ani_allow;//自身开始缩放动画的开关
    bool copy_ani_allow;//复制体开始缩放动画的开关

    /// <summary>
    /// Set on the first pass of _is_mine_uncover so each cell joins a chain of mine reveals at most
    /// once.
    /// </summary>
    bool is_over_uncover_traversed;

    /// <summary>
    /// The drag fields hold the content position and mouse position at drag start, plus the latest
    /// offset between them.
    /// </summary>
    public Vector3 content_ori_pos;
    public Vector3 mouse_ori_pos;
    public Vector3 offset;

    /// <summary>
    /// Rebound by _set_sprite on each state change; run_click_act picks one of the two from the tap
    /// count.
    /// </summary>
    public System.Action Act_single_click;
    public System.Action Act_double_click;
    public int click_count;
    //开启缩放动画（显示此Hex的统一动作）
    public void _start_scale_ani()
    {
        self_ani_allow = true;
    }
    //开启复制体的缩放动画（弹出覆盖盖Hex的统一动作）
    public void _start_copy_scale_ani()
    {
        // The clone exists only when animations were on in Start, and every call here sits behind
        // the Use_ani.YES check. Its scale resets to 1 and it takes the sprite still shown,
        // because callers run this before _set_sprite swaps the image.
        clone.SetActive(true);
        copy_ani_allow = true;
        clone.transform.localScale = new Vector3(1, 1, 0);
        clone.GetComponent<Image>().sprite = image_this.sprite;
    }
    //遍历所有与此处相邻的Six量格雷
    public void _is_mine_uncover()
    {
        // Marks the cell as uncovered and counts one revealed mine. After ani_time it asks the
        // stage to reveal the neighbouring mines, which call back here, so the reveal ripples
        // outward one ring per animation period.
        if (!is_over_uncover_traversed)
        {
            is_over_uncover_traversed = true;

            Hex_Data_this.Hex_cover_this = Hex_cover.uncovered;
            if (Game_manager.Use_Ani_this == Use_ani.YES)
            {
                _start_copy_scale_ani();
            }
            _set_sprite();
            Hex_Data_this.Play_stage_control_this._uncover_one_mine();
            Invoke("_invoke_uncover_six_round_mine", Game_manager.ani_time);
        }
    }
    //执行揭开的操作（点按）
    public void _uncover()
    {
        // On the first uncover of a round, a mine under the tap is handed to _reset_hex. The state
        // is read again below, after that call may have changed it.
        if (Hex_Data_this.Play_stage_control_this.is_first_hex)//判定是否为本场第一次点击，若为第一次点击的Hex是地雷则为其换位
        {
            Hex_Data_this.Play_stage_control_this.is_first_hex=false;
            if(Hex_Data_this.Hex_State_this==Hex_state_discover.Main_mine)
            {
                Hex_Data_this.Play_stage_control_this._reset_hex(Hex_Data_this);
            }
        }
        // Covered and flagged cells both pass this check; only already-uncovered cells take the
        // else branch.
        if (Hex_Data_this.Hex_cover_this != Hex_cover.uncovered)
        {
            if (Game_manager.Use_Ani_this == Use_ani.YES)
            {
                _start_copy_scale_ani();
            }
            if (Hex_Data_this.Hex_State_this != Hex_state_discover.Main_mine)//揭开中性Hex的处理
            {
                Hex_Data_this.Hex_cover_this = Hex_cover.uncovered;
                Hex_Data_this.Play_stage_control_this.Hex_Datas_Unmine_Covered.Remove(Hex_Data_this);
                Hex_Data_this.Play_stage_control_this._enable_six_round(Hex_Data_this);//可以使用6量格雷
                _set_sprite();

                if (Hex_Data_this.Mine_Count_Round_this == Mine_count_round.Main_num0)//若为数字0则外圈6量格雷揭开一圈
                {
                    // A zero cell uncovers its ring of neighbours after the animation delay, and
                    // those cells may spread further in turn.
                    Invoke("_invoke_uncover_six_round", Game_manager.ani_time);
                }
                // Scores the enum's integer value plus 5. For example, a count whose value is 2
                // adds 7.
                Hex_Data_this.Play_stage_control_this.Ca_Score += Hex_Data_this.Mine_Count_Round_this.GetHashCode() + 5;
            }

            if (Hex_Data_this.Hex_State_this == Hex_state_discover.Main_mine)//揭开地雷的处理
            {
                Hex_Data_this.Hex_cover_this = Hex_cover.uncovered;
                _set_sprite();
                // A dismantled mine scores 100 instead of ending the game. Otherwise the game ends
                // as a lose, or as end in New_play, and the other mines are revealed after the
                // delay.
                if (! Hex_Data_this.is_dismantled)
                {
                    if (Game_manager.Game_Mode_this == Game_mode.Traditional)
                    {
                        Hex_Data_this.Play_stage_control_this.invoke_game_over(Game_result.lose);
                    }
                    if (Game_manager.Game_Mode_this == Game_mode.Challenge)
                    {
                        Hex_Data_this.Play_stage_control_this.invoke_game_over(Game_result.lose);
                    }
                    if (Game_manager.Game_Mode_this == Game_mode.New_play)
                    {
                        Hex_Data_this.Play_stage_control_this.invoke_game_over(Game_result.end);
                    }
                    Invoke("_invoke_uncover_six_round_mine", Game_manager.ani_time);
                }
                else
                {
                    Hex_Data_this.Play_stage_control_this.Ca_Score += 100;
                }
            }

        }
        else
        {
            // Tapping an uncovered man item that has a Boom_Behv attached takes 1000 points,
            // floored at 0 (a score of 400 becomes 0), and marks it dead.
            if (Hex_Data_this.Boom_Behv_this != null && Hex_Data_this.Hex_State_this == Hex_state_discover.Main_man)
            {
                if (Hex_Data_this.Play_stage_control_this.Ca_Score - 1000 < 0)
                {
                    Hex_Data_this.Play_stage_control_this.Ca_Score = 0;
                }
                else
                {
                    Hex_Data_this.Play_stage_control_this.Ca_Score += -1000;
                }
                Hex_Data_this.Hex_State_this = Hex_state_discover.Main_man_dead;
            }
            _set_sprite();
        }
        // Both outcomes end by refreshing the menu orders and asking the stage to check for win or
        // loss.
        _set_mine_order();
        Hex_Data_this.Play_stage_control_this._detcet_game();
    }

    void _invoke_uncover_six_round()
    {
        Hex_Data_this.Play_stage_control_this._uncover_six_round(Hex_Data_this);
        // CancelInvoke also drops any other pending call of the same name on this component.
        CancelInvoke("_invoke_uncover_six_round");
    }
    void _invoke_uncover_six_round_mine()
    {
        Hex_Data_this.Play_stage_control_this._uncover_six_round_mine(Hex_Data_this);
        CancelInvoke("_invoke_uncover_six_round_mine");
    }
    void _uncover_six_round_marked()
    {
        Hex_Data_this.Play_stage_control_this._uncover_six_round_marked(Hex_Data_this);
    }
    //根据Hex图片的状态设置自身的图片
    public void _set_sprite()
    {
        // A name with no entry in Hex_Sprites keeps the current sprite, but the colour and
        // delegate rules below still apply.
        string sprite_name = _get_sprite_name(Hex_Data_this);

        if (Game_manager.Hex_Sprites.ContainsKey(sprite_name))
        {
            image_this.sprite = Game_manager.Hex_Sprites[sprite_name];
        }

        if (sprite_name == "Main_num0")
        {
            // A zero cell is drawn fully transparent and takes no clicks.
            image_this.color = new Color(1, 1, 1, 0);
        }
        else
        {
            image_this.color = new Color(1, 1, 1, 1);
        }
        if (sprite_name == "Main_num0" || sprite_name == "Main_mine_dismantled")
        {
            Act_single_click = null;
            Act_double_click = null;
        }
        if (    sprite_name == "Main_num1"
            ||  sprite_name == "Main_num2"
            ||  sprite_name == "Main_num3"
            ||  sprite_name == "Main_num4"
            ||  sprite_name == "Main_num5"
            ||  sprite_name == "Main_num6")
        {
            Act_single_click = null;
            // A double tap on a number cell runs the stage's _uncover_six_round_marked for its
            // neighbours.
            Act_double_click = _uncover_six_round_marked;
        }
        if (sprite_name == "Main_covered" || sprite_name == "Main_covered_marked")//被覆盖但未标记与被覆盖且被标记的处理
        {
            // Covered cells flag with one tap and uncover with two. For "Main_covered_disable" and
            // any name not matched here, the delegates are left as they were.
            Act_single_click = _mark_this_hex;
            Act_double_click = _uncover;
        }

        if (sprite_name == Hex_state_discover.Main_time.ToString())//若要改动道具的话请修改此处的if
        {
            Act_single_click = _time_get_click;
            Act_double_click = null;
        }
        if (sprite_name == Hex_state_discover.Main_entry.ToString())//若要改动道具的话请修改此处的if
        {
            Act_single_click = _entry_get_click;
            Act_double_click = null;
        }
        if (sprite_name == Hex_state_discover.Main_bomb.ToString())//若要改动道具的话请修改此处的if
        {
            Act_single_click = null;
            Act_double_click = _bomb_01_get_click;
        }
        if (sprite_name == Hex_state_discover.Main_bomb_d0.ToString())//若要改动道具的话请修改此处的if
        {
            Act_single_click = null;
            Act_double_click = _bomb_02_get_click;
        }
        if (sprite_name == Hex_state_discover.Main_bomb_d60.ToString())//若要改动道具的话请修改此处的if
        {
            Act_single_click = null;
            Act_double_click = _bomb_03_get_click;
        }
        if (sprite_name == Hex_state_discover.Main_bomb_d120.ToString())//若要改动道具的话请修改此处的if
        {
            Act_single_click = null;
            Act_double_click = _bomb_04_get_click;
        }
        if (sprite_name == Hex_state_discover.Main_bomb_d180.ToString())//若要改动道具的话请修改此处的if
        {
            Act_single_click = null;
            Act_double_click = _bomb_05_get_click;
        }
        if (sprite_name == Hex_state_discover.Main_bomb_d240.ToString())//若要改动道具的话请修改此处的if
        {
            Act_single_click = null;
            Act_double_click = _bomb_06_get_click;
        }
        if (sprite_name == Hex_state_discover.Main_bomb_d300.ToString())//若要改动道具的话请修改此处的if
        {
            Act_single_click = null;
            Act_double_click = _bomb_07_get_click;
        }
        if (sprite_name == Hex_state_discover.Main_bomb_8.ToString())//若要改动道具的话请修改此处的if
        {
            Act_single_click = null;
            Act_double_click = _bomb_08_get_click;
        }
    }
    //根据传入的Hex数据，返回应该改变到的传入名称
    string _get_sprite_name(Hex_data in_hex_data)//根据Hex状态与是否揭开显示Hex图像 参数：输入的Hex的状态 参数：输出的Hex的图像名称
    {
        if (in_hex_data.Hex_cover_this == Hex_cover.uncovered)//若揭开，显示Hex图像
        {
            if (in_hex_data.Hex_State_this == Hex_state_discover.nai)//若为中性，显示六角格的数字（圈数显示）
            {
                return in_hex_data.Mine_Count_Round_this.ToString();
            }
            else if (in_hex_data.Hex_State_this == Hex_state_discover.Main_mine)//若为地雷，显示地雷六角格
            {
                if (in_hex_data.is_dismantled)
                {
                    return "Main_mine_dismantled";
                }
                else
                {
                    return "Main_mine";
                }
            }
            else if (in_hex_data.Play_stage_control_this.is_output_num_infor)//Hex可显示周围地雷数的情况下应该显示周围地雷数
            {
                return in_hex_data.Mine_Count_Round_this.ToString();
            }
            else
            {
                return in_hex_data.Hex_State_this.ToString();
            }
        }
        else if (in_hex_data.is_enabled)//若未揭开，显示覆盖Hex的图像
        {
            return in_hex_data.Hex_cover_this.ToString();
        }
        else
        {
            return "Main_covered_disable";
        }
    }
    public void click_hex()
    {
        // The first tap waits 0.25 s before running as a single click. A second tap within that
        // window runs at once with count 2, so it becomes a double click, and the pending call is
        // then cancelled.
        click_count++;
        if (click_count==1)
        {
            CancelInvoke("run_click_act");
            Invoke("run_click_act", 0.25f);
        }
        if (click_count>1)
        {
            run_click_act();
        }
    }
    void run_click_act()
    {
        if (click_count==1)
        {
            if (Act_single_click!=null)
            {
                Act_single_click();
            }
        }
        if (click_count>1)
        {
            if (Act_double_click!=null)
            {
                Act_double_click();
            }
        }
        CancelInvoke("run_click_act");
        // Resetting the count here makes the next tap start a fresh single/double decision.
        click_count = 0;
    }

    //发送需要传送的Hex数据
    public  void _send_up_hex_data( )
    {
        // In New_play a cell that has orders opens the radial menu instead of taking the tap
        // directly.
        if (Game_manager.Game_Mode_this == Game_mode.New_play && Hex_Data_this.mine_Orders_this.Length > 0)//新模式下有指令的Hex交给菜单
        {
            Hex_Data_this.Play_stage_control_this.Hex_Menu_this._get_hex_data(Hex_Data_this);
        }
        else
        {
            click_hex();
        }
    }

    //标记对应的Hex格子
    public void _mark_this_hex()
    {
        // Toggles between flagged and plain cover; any other cover value also becomes flagged.
        if (Hex_Data_this.Hex_cover_this != Hex_cover.Main_covered_marked)//若不是旗帜标志则变为旗帜
        {
            Hex_Data_this.Hex_cover_this = Hex_cover.Main_covered_marked;
        }
        else//否则变为盖子
        {
            Hex_Data_this.Hex_cover_this = Hex_cover.Main_covered;
        }
        _set_sprite();
    }
    public void _set_ori_tranform()
    {
        // Puts the cell back under the parent recorded in Start, undoing the reparenting done by
        // Hex_menu while it is selected.
        transform.parent = Ori_transform;
    }
    public void _set_mine_order()
    {
        // Builds the menu orders from the game mode and the cover state. Hex_menu looks each
        // order's name up in its item dictionary, and an empty result makes _send_up_hex_data fall
        // back to click_hex.
        List<Hex_order> Current_mine_orders=new List<Hex_order>();
        if (Game_manager.Game_Mode_this == Game_mode.Traditional)
        {
            switch (Hex_Data_this.Hex_cover_this)
            {
                case Hex_cover.Main_covered:
                    Current_mine_orders.Add(Hex_order.uncover);
                    Current_mine_orders.Add(Hex_order.mark);
                    break;
                case Hex_cover.Main_covered_marked:
                    Current_mine_orders.Add(Hex_order.uncover);
                    Current_mine_orders.Add(Hex_order.mark);
                    break;
                case Hex_cover.uncovered:
                    break;
                default:
                    break;
            }
        }

        if (Game_manager.Game_Mode_this == Game_mode.Challenge)
        {
            switch (Hex_Data_this.Hex_cover_this)
            {
                case Hex_cover.Main_covered:
                    Current_mine_orders.Add(Hex_order.uncover);
                    Current_mine_orders.Add(Hex_order.mark);
                    break;
                case Hex_cover.Main_covered_marked:
                    Current_mine_orders.Add(Hex_order.uncover);
                    Current_mine_orders.Add(Hex_order.mark);
                    break;
                case Hex_cover.uncovered:
                    if (Hex_Data_this.Hex_State_this == Hex_state_discover.Main_time)
                    {
                        Current_mine_orders.Add(Hex_order.use);
                    }
                    if (Hex_Data_this.Hex_State_this == Hex_state_discover.Main_entry)
                    {
                        Current_mine_orders.Add(Hex_order.use);
                    }
                    break;
                default:
                    break;
            }
        }

        if (Game_manager.Game_Mode_this == Game_mode.New_play)
        {
            switch (Hex_Data_this.Hex_cover_this)
            {
                case Hex_cover.Main_covered:
                    Current_mine_orders.Add(Hex_order.uncover);
                    Current_mine_orders.Add(Hex_order.mark);
                    Current_mine_orders.Add(Hex_order.dismantle);
                    break;
                case Hex_cover.Main_covered_marked:
                    Current_mine_orders.Add(Hex_order.uncover);
                    Current_mine_orders.Add(Hex_order.mark);
                    Current_mine_orders.Add(Hex_order.dismantle);
                    break;
                case Hex_cover.uncovered:
                    if (Hex_Data_this.Hex_State_this == Hex_state_discover.Main_bomb)
                    {
                        Current_mine_orders.Add(Hex_order.use);
                    }
                    if (Hex_Data_this.Hex_State_this == Hex_state_discover.Main_choco)
                    {
                        Current_mine_orders.Add(Hex_order.use);
                    }
                    if (Hex_Data_this.Hex_State_this == Hex_state_discover.Main_man)
                    {
                        Current_mine_orders.Add(Hex_order.use);
                    }
                    if (Hex_Data_this.Hex_State_this == Hex_state_discover.Main_dismantle)
                    {
                        Current_mine_orders.Add(Hex_order.use);
                    }
                    if (Hex_Data_this.Hex_State_this == Hex_state_discover.Main_entry)
                    {
                        Current_mine_orders.Add(Hex_order.use);
                    }
                    break;
                default:
                    break;
            }
        }

        Hex_Data_this.mine_Orders_this =Current_mine_orders.ToArray();
    }
    /// <summary>
    /// Adds 60 s to the stage timer, then turns the cell neutral so it redraws as a number.
    /// </summary>
    void _time_get_click()
    {
        Hex_Data_this.Play_stage_control_this.limit_time += 60;
        Hex_Data_this.Hex_State_this = Hex_state_discover.nai;
        _set_sprite();
    }
    void _entry_get_click()
    {
        // Raises the group count, capped at 10 in Challenge and 15 in New_play. The bonus uses the
        // round before it is incremented: in round 3 it adds 3000, then the round becomes 4. The
        // level is capped at 10 before the stage is reinitialised.
        Game_manager.Hex_group_count++;
        if (Game_manager.Game_Mode_this == Game_mode.Challenge)
        {
            if(Game_manager.Hex_group_count>10)
            {
                Game_manager.Hex_group_count = 10;
            }
        }

        if (Game_manager.Game_Mode_this == Game_mode.New_play)
        {
            if (Game_manager.Hex_group_count > 15)
            {
                Game_manager.Hex_group_count = 15;
            }
        }
        Hex_Data_this.Play_stage_control_this.Ca_Score += Hex_Data_this.Play_stage_control_this.Game_round * 1000;
        Hex_Data_this.Play_stage_control_this.Game_level += 1;
        Hex_Data_this.Play_stage_control_this.Game_round += 1;
        if (Hex_Data_this.Play_stage_control_this.Game_level > 10)
        {
            Hex_Data_this.Play_stage_control_this.Game_level = 10;
        }
        Hex_Data_this.Play_stage_control_this._game_reinitialize();
        Hex_Data_this.Hex_State_this = Hex_state_discover.nai;
        _set_sprite();
    }

    void _bomb_01_get_click()
    {
        Hex_Data_this.Play_stage_control_this._uncover_six_bomb_01(Hex_Data_this);
    }
    void _bomb_02_get_click()
    {
        Hex_Data_this.Play_stage_control_this._uncover_six_bomb_02(Hex_Data_this);
    }
    void _bomb_03_get_click()
    {
        Hex_Data_this.Play_stage_control_this._uncover_six_bomb_03(Hex_Data_this);
    }
    void _bomb_04_get_click()
    {
        Hex_Data_this.Play_stage_control_this._uncover_six_bomb_04(Hex_Data_this);
    }
    void _bomb_05_get_click()
    {
        Hex_Data_this.Play_stage_control_this._uncover_six_bomb_05(Hex_Data_this);
    }
    void _bomb_06_get_click()
    {
        Hex_Data_this.Play_stage_control_this._uncover_six_bomb_06(Hex_Data_this);
    }
    void _bomb_07_get_click()
    {
        Hex_Data_this.Play_stage_control_this._uncover_six_bomb_07(Hex_Data_this);

    }
    void _bomb_08_get_click()
    {
        Hex_Data_this.Play_stage_control_this._uncover_six_bomb_08(Hex_Data_this);
    }
    /// <summary>
    /// Called from the menu's use order. It grants the item's reward: 3 bombs, 1 chocolate, 1
    /// dismantle, 500 points, 60 s, or the same advance as _entry_get_click. It then turns the cell
    /// neutral.
    /// </summary>
    public void _get_click()
    {
        switch (Hex_Data_this.Hex_State_this)
        {
            case Hex_state_discover.Main_bomb:
                Hex_Data_this.Play_stage_control_this.Ca_Bombs_count += 3;
                break;
            case Hex_state_discover.Main_choco:
                Hex_Data_this.Play_stage_control_this.Ca_Chocolate_count += 1;
                break;
            case Hex_state_discover.Main_dismantle:
                Hex_Data_this.Play_stage_control_this.Ca_Dismantle_count += 1;
                break;
            case Hex_state_discover.Main_man:
                Hex_Data_this.Play_stage_control_this.Ca_Score += 500;
                break;
            case Hex_state_discover.Main_time:
                Hex_Data_this.Play_stage_control_this.limit_time += 60;
                break;
            case Hex_state_discover.Main_entry:
                Game_manager.Hex_group_count++;
                if (Game_manager.Game_Mode_this == Game_mode.Challenge)
                {
                    if (Game_manager.Hex_group_count > 10)
                    {
                        Game_manager.Hex_group_count = 10;
                    }
                }

                if (Game_manager.Game_Mode_this == Game_mode.New_play)
                {
                    if (Game_manager.Hex_group_count > 15)
                    {
                        Game_manager.Hex_group_count = 15;
                    }
                }
                Hex_Data_this.Play_stage_control_this.Ca_Score += Hex_Data_this.Play_stage_control_this.Game_round * 1000;
                Hex_Data_this.Play_stage_control_this.Game_level += 1;
                Hex_Data_this.Play_stage_control_this.Game_round += 1;
                if (Hex_Data_this.Play_stage_control_this.Game_level > 10)
                {
                    Hex_Data_this.Play_stage_control_this.Game_level = 10;
                }
                Hex_Data_this.Play_stage_control_this._game_reinitialize();
                break;
            default:
                break;
        }
        Hex_Data_this.Hex_State_this = Hex_state_discover.nai;
        _set_sprite();
    }

    private void OnMouseDrag()
    {
    }

    /// <summary>
    /// Only the Slide_screen control mode pans the board. The starting positions are saved so each
    /// drag frame is measured from them, not from the previous frame.
    /// </summary>
    public void _on_drag_begin()
    {
        if (Game_manager.View_Control_Mode_this == View_control_mode.Slide_screen)
        {
            content_ori_pos = Hex_Data_this.Play_stage_control_this.Content_rect.localPosition;
            mouse_ori_pos = Input.mousePosition;
        }
    }

    public void _on_drag()
    {
        Debug.Log("IO");
        if (Game_manager.View_Control_Mode_this == View_control_mode.Slide_screen)
        {
            offset = Input.mousePosition - mouse_ori_pos;

            // The content follows the total mouse movement. A start at (100,100) with the mouse
            // now at (130,90) moves the content by (30,-10) from where it began.
            Hex_Data_this.Play_stage_control_this.Content_rect.localPosition = content_ori_pos + offset;
        }
    }

    private void Awake()
    {
        // Cached in Awake so _set_sprite works as soon as Start or any event calls it.
        image_this = transform.GetComponent<Image>();
    }

    // Start is called before the first frame update
    void Start()
    {
        Act_single_click += delegate
        {
            Debug.Log("单击Hex");
        };
        Act_double_click += delegate
        {
            Debug.Log("双击Hex");
        };

        // Runs after the logging delegates are added, so it replaces them whenever the sprite name
        // matches one of its cases.
        _set_sprite();//根据数据设置图片
        if (Game_manager.Use_Ani_this == Use_ani.YES)
        {
            clone = Instantiate(Hex_image_copy, transform, false);
            clone.GetComponent<Image>().sprite = image_this.sprite;
            clone.SetActive(false);
            // With animation on, the cell starts invisible at scale 0 and grows once
            // _start_scale_ani fires; otherwise it appears at full size at once.
            transform.localScale = new Vector3(0, 0, 0);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 0);
        }
        Invoke("_start_scale_ani", Game_manager.ani_time * ani_time_plex);
        // Recorded for _set_ori_tranform. It must be taken here, before Hex_menu can reparent the
        // cell.
        Ori_transform = transform.parent;
        _set_mine_order();
        // Redraws on texture changes; OnDestroy removes this handler so the static event does not
        // keep a destroyed cell.
        Game_manager.ACT_texture_changed += _set_sprite;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The step is sized so one animation takes ani_time seconds. With ani_time 0.5 and
    /// fixedDeltaTime 0.02 that is 25 steps of 0.04. The clone shrinks until y reaches 0, then it
    /// is hidden; the cell grows until y reaches 1, then it snaps to exactly 1.
    /// </summary>
    private void FixedUpdate()
    {
        //如果复制体的存在时缩小到0则隐藏

        Vector3 ani_time_peer_sec = new Vector3(1, 1, 0) / (Game_manager.ani_time / Time.fixedDeltaTime);
        if (clone != null && copy_ani_allow)
        {
            if (clone.transform.localScale.y > 0)
            {
                if (clone.transform.localScale.y > 0)
                {
                    clone.transform.localScale -= ani_time_peer_sec;
                }
            }
            else
            {
                copy_ani_allow = false;
                clone.SetActive(false);
            }
        }
        if (self_ani_allow)
        {
            if (transform.localScale.y < 1)
            {
                if (transform.localScale.y < 1)
                {
                    transform.localScale += ani_time_peer_sec;
                }
            }
            else
            {
                transform.localScale = new Vector3(1, 1, 0);
                self_ani_allow = false;
            }
        }
    }

    private void OnDestroy()
    {
        Game_manager.ACT_texture_changed -= _set_sprite;
    }
}
