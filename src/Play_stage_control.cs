/*
 * Runs one minesweeper round on a hexagonal board made of Hex_data records, each linked to an
 * instantiated Hex_element view, in a traditional mode, a timed challenge mode and a new-play mode
 * with bombs, chocolate, dismantle tools and people. Start builds the board in a fixed order:
 * _game_data_set picks the counts, _game_initialize creates the cells, _hex_state_set scatters
 * mines and items, _set_hex_index_and_pos assigns rows and positions, and _set_mine_round_count
 * fills in neighbour counts from those rows. Neighbour and blast lookups keep no grid; they
 * rebuild indexes from a cell's place in Hex_Datas_Stage and its row_num. Update refreshes the
 * timer, score and counter labels every frame, and FixedUpdate eases Handle_speed_rate back toward
 * 1. Results are recorded once per round through _game_over, guarded by the shared
 * Game_manager.game_over flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using LitJson;
/// <summary>
/// Holds all per-round board state; the scene creates it fresh, so _game_restart works by reloading
/// the scene and letting Start run again.
/// </summary>
public class Play_stage_control : MonoBehaviour
{
    public Text time_output;
    public Text time_output_X;
    public Text score_output;
    public GameObject GB_set;
    public GameObject GB_equipt;
    public GameObject GB_switch;
    public GameObject GB_rocker;
    public GameObject GB_all_mask;
    public Text mine_data;
    public Text bombs_data;
    public Text dismantle_data;
    public Text chocolate_data;
    public Text game_round_data;
    public Text game_level_data;
    public Transform Hex_can;
    public GameObject Hex_prb;
    public GameObject Click_slide_image;
    /// <summary>
    /// Also serves as the number of mines still to place: _hex_state_set counts it down to 0, so
    /// after setup it no longer holds the board's mine total, and _reset_hex adds one to it to
    /// place exactly one replacement mine.
    /// </summary>
    public int Mine_count = 3;
    /// <summary>
    /// Mine count from the previous new-play _game_data_set call; the difference is added to
    /// Ca_Dismantle_count, so each call grants one dismantle per newly added mine, and the first
    /// call, starting from 0, grants the whole count.
    /// </summary>
    private int Mine_count_old;
    /// <summary>
    /// Total cell count taken from Game_manager._hex_count; every random placement draws an index
    /// in [0, Hex_count).
    /// </summary>
    public int Hex_count;
    /// <summary>
    /// The unprefixed counts say how many of each item are placed on the board; _hex_state_set
    /// consumes Bombs_count and Time_count down to 0.
    /// </summary>
    public int Dismantle_count;
    public int Bombs_count;
    public int Aim_human_count;
    public int Chocolate_count;
    public int Time_count;
    /// <summary>
    /// The Ca_ counters are the player's running stock, shown by Update; _traverse_get_position
    /// returns one to Ca_Bombs_count and _use_chocolate spends Ca_Chocolate_count.
    /// </summary>
    public int Ca_Dismantle_count;
    public int Ca_Bombs_count;
    public int Ca_Chocolate_count;
    /// <summary>
    /// Every cell in row order; neighbour and blast lookups do arithmetic on a cell's index here,
    /// so this order must match the row layout built in _set_hex_index_and_pos.
    /// </summary>
    public List<Hex_data> Hex_Datas_Stage = new List<Hex_data>();
    /// <summary>
    /// Mines in placement order, revealed one at a time by _uncover_all_mine.
    /// </summary>
    public List<Hex_data> Hex_Datas_Mine = new List<Hex_data>();
    /// <summary>
    /// Starts with every cell and loses each cell as a mine is placed on it; the traditional mode
    /// is won when this list is empty.
    /// </summary>
    public List<Hex_data> Hex_Datas_Unmine_Covered = new List<Hex_data>();
    /// <summary>
    /// One list per ring of the hexagon: index 0 is the outermost ring and Hex_group_count - 1 the
    /// single centre cell.
    /// </summary>
    public List<List<Hex_data>> Hex_circle_groups = new List<List<Hex_data>>();
    public List<List<Hex_data>> Hex_array_groups = new List<List<Hex_data>>();
    public List<Tune_Track> Tune_Tracks_start_new = new List<Tune_Track>();
    public float Ca_cost_time;
    public int Game_level = 1;
    public int Game_round = 1;
    public int Mine_count_to_add = 3;
    /// <summary>
    /// Can be negative; new-play shows negatives as "- " followed by the padded absolute value.
    /// </summary>
    public int Ca_Score = -200;
    /// <summary>
    /// Dropped to 0.7 by chocolate and nudged back toward 1 on every fixed step.
    /// </summary>
    public float Handle_speed_rate = 1;
    public bool is_first_hex = true;
    /// <summary>
    /// Scale applied to Game_manager's hex direction vectors, used both for cell spacing and for
    /// sizing the scroll content.
    /// </summary>
    public float hex_distance;
    /// <summary>
    /// Challenge countdown length in seconds.
    /// </summary>
    public float limit_time = 60;
    public Hex_menu Hex_Menu_this;
    public Animator Ani_this;
    public Animator Ani_this_sub;
    public bool menu_is_on = false;
    public Boom_display Boom_Display_this;
    public AudioSource AudioSource_BGM;
    public ScrollRect ScrollRect_this;
    /// <summary>
    /// Added to the scroll content's local position on every Update, so a non-zero value keeps the
    /// view moving until it is set back to zero.
    /// </summary>
    public Vector3 v3_offset;
    public RectTransform Scroll_rect;
    public RectTransform Content_rect;
    public float game_view_edge_offset;
    /// <summary>
    /// While is_timing is false, _time_output keeps resetting this to Time.time, so the clock reads
    /// zero at the moment timing is switched on.
    /// </summary>
    public float start_time;
    /// <summary>
    /// Result that _game_over reports; any value at or above Game_result.win plays the win
    /// animation.
    /// </summary>
    private Game_result this_GR = Game_result.win;
    public bool is_timing = false;
    /// <summary>
    /// When true, uncovered cells holding items show their neighbour mine count instead of the item
    /// sprite.
    /// </summary>
    public bool is_output_num_infor = false;
    public int index_circle = 0;
    private bool good_start_done;
    public My_switch My_Switch_num_to_info;
    public Dictionary<Vector3,Boom_behv> Boom_slots_this= new Dictionary<Vector3,Boom_behv>();
   
    public void _set_center_group()
    {
        
    }
    public void _traverse_start_to_end()
    { 
        
    }
    public void _traverse_center_to_edge()
    {
       
    }
    public void _traverse_edge_to_center()
    {
        
    }
    public void _traverse_center_to_edge_each()
    {
       
    }
    public void _traverse_edge_to_center_each()
    {
        
    }
    
    /// <summary>
    /// Applies stored options. Slide mode hides the rocker; every handle mode shows it at one of
    /// six fixed spots, x = 320 for right or -320 for left, y = -480, 0 or 480 for bottom, mid or
    /// top. Turning animation off sets Game_manager.ani_time to 0, which also removes the delay
    /// before _good_start opens the first cell.
    /// </summary>
    public void _option_apply()
    {
        //View控制设置
        switch (Game_manager.View_Control_Mode_this)
        {
            case View_control_mode.Slide_screen:
                GB_rocker.SetActive(false);
                break;
            case View_control_mode.Handle_right_bottom:
                GB_rocker.SetActive(true);
                 GB_rocker.transform.localPosition = new Vector3(320f,-480f,0);
                break;
             case View_control_mode.Handle_right_mid:
                GB_rocker.SetActive(true);
                 GB_rocker.transform.localPosition = new Vector3(320f,0,0);
                break;
             case View_control_mode.Handle_right_top:
                GB_rocker.SetActive(true);
                 GB_rocker.transform.localPosition = new Vector3(320f,480f,0);
                break;
             case View_control_mode.Handle_left_bottom:
                GB_rocker.SetActive(true);
                 GB_rocker.transform.localPosition = new Vector3(-320f,-480f,0);
                break;
             case View_control_mode.Handle_left_mid:
                GB_rocker.SetActive(true);
                 GB_rocker.transform.localPosition = new Vector3(-320f,0,0);
                break;
             case View_control_mode.Handle_left_top:
                GB_rocker.SetActive(true);
                GB_rocker.transform.localPosition = new Vector3(-320f,480f,0);
                break;
        }
        switch (Game_manager.Use_Ani_this)
        {
            case Use_ani.YES:
            Game_manager.ani_time = 0.05f;
            break;
            case Use_ani.NO:
            Game_manager.ani_time = 0f;
            break;
        }
    }
    /// <summary>
    /// Creates Hex_count cells, each a Hex_data linked both ways to a new prefab instance under
    /// Hex_can and back to this controller, and lists each one as both on the stage and mine-free,
    /// since mines are placed later. It calls _game_data_set first because Hex_count is set there.
    /// It only appends, so _destroy_all_hex must run before any second call.
    /// </summary>
    public void _game_initialize()
    {
        _game_data_set();
        //初始化雷阵
        for (int i = 0; i < Hex_count; i++)
        {
            Hex_data data_this = new Hex_data();
            
            // New-play cells start disabled and draw the "disable" sprite until _enable_six_round
            // opens them; the other modes start with every cell enabled.
            if(Game_manager.Game_Mode_this == Game_mode.New_play)
            {
                data_this.is_enabled = false;
            }
            else
            {
                data_this.is_enabled = true;
            }

            Hex_Datas_Stage.Add(data_this);
            Hex_Datas_Unmine_Covered.Add(data_this);
            GameObject hex_go = GameObject.Instantiate(Hex_prb, Hex_can);
            Hex_element hex_element = hex_go.GetComponent<Hex_element>();
            hex_element.Hex_Data_this = data_this;
            data_this.Play_stage_control_this = this;
            data_this.Hex_Element_this = hex_element;
            
        }
    }
    /// <summary>
    /// Shows the labels and panels each mode uses and sets the item counts for this round.
    /// </summary>
    public void _game_data_set()
    {
        switch (Game_manager.Game_Mode_this)
        {
            //普通模式
            case Game_mode.Traditional:
                GB_set.SetActive(true);
                GB_switch.SetActive(false);
                mine_data.gameObject.SetActive(true);
                game_round_data.gameObject.SetActive(false);
                bombs_data.gameObject.SetActive(false);
                dismantle_data.gameObject.SetActive(false);
                chocolate_data.gameObject.SetActive(false);
                score_output.transform.parent.gameObject.SetActive(false);
                // Traditional takes its mine count straight from Game_manager and places no time
                // cells or items.
                Mine_count = Game_manager.Mine_count;
                Hex_count = Game_manager._hex_count(Game_manager.Hex_group_count);
                break;
            //挑战模式
            case Game_mode.Challenge:
                GB_set.SetActive(true);
                GB_switch.SetActive(true);
                mine_data.gameObject.SetActive(true);
                game_round_data.gameObject.SetActive(true);
                bombs_data.gameObject.SetActive(false);
                dismantle_data.gameObject.SetActive(false);
                chocolate_data.gameObject.SetActive(false);
                score_output.transform.parent.gameObject.SetActive(true);
                Hex_count = Game_manager._hex_count(Game_manager.Hex_group_count);
                // Mines scale with Game_level and are truncated: with 61 cells at level 1, 61 *
                // (0.1 + 0.015) = 7.015 gives 7.
                Mine_count = (int)(Hex_count * (0.1f+0.015f*Game_level));
                // The int overload of Random.Range excludes its upper bound, so level 1 draws 0 to
                // 2 time cells and level 3 draws 1 to 3.
                Time_count = UnityEngine.Random.Range(Game_level / 3, 3 + Game_level / 3);
                break;
            //新模式
            case Game_mode.New_play:
                GB_set.SetActive(true);
                GB_switch.SetActive(true);
                mine_data.gameObject.SetActive(true);
                game_round_data.gameObject.SetActive(true);
                bombs_data.gameObject.SetActive(true);
                dismantle_data.gameObject.SetActive(true);
                chocolate_data.gameObject.SetActive(true);
                score_output.transform.parent.gameObject.SetActive(true);
                Hex_count = Game_manager._hex_count(Game_manager.Hex_group_count);
                Mine_count = (int)(Hex_count* (0.1f+0.015f*Game_level));
                // Integer ranges with exclusive upper bounds: chocolate is 2 to 4 and people (line
                // below) 4 to 6.
                Chocolate_count = UnityEngine.Random.Range(2, 5);
                // One dismantle per five mines, truncated: 7 mines give 1.
                Dismantle_count = (int)(Mine_count*0.2f);
                Ca_Dismantle_count += (Mine_count - Mine_count_old);
                Mine_count_old = Mine_count;
                // The float range gives a bomb share between 0.04 and 0.08 of the mines at level 1
                // (0.08 * 1 / 2 and 0.16 * 1 / 2), truncated: 7 mines give 0 bombs, 61 mines give
                // 2 to 4.
                Bombs_count = (int)(UnityEngine.Random.Range(0.08f * Game_level/2, 0.16f*Game_level/2) * Mine_count);
                Aim_human_count = UnityEngine.Random.Range(4, 7);
                break;
        }
        // Written before _hex_state_set counts Mine_count down, so the label shows the number of
        // mines about to be placed.
        mine_data.text = "雷数：" + Mine_count + "/" + Hex_count;
       

    }
    /// <summary>
    /// Scatters mines and items by rejection sampling: a random index is accepted only while its
    /// cell is still plain (nai), so nothing stacks on one cell. Each loop ends only once its count
    /// is used up, so the counts together must fit into the plain cells left. Mines come first in
    /// every mode; challenge then adds time cells and one entry cell, new-play adds bombs,
    /// chocolate, dismantle tools, people and one entry cell, and traditional gets no entry cell.
    /// </summary>
    public void _hex_state_set()
    {
        //布雷
        while (Mine_count > 0)
        {
            int set_index = UnityEngine.Random.Range(0, Hex_count);
            if (Hex_Datas_Stage[set_index].Hex_State_this == Hex_state_discover.nai)
            {
                Hex_Datas_Stage[set_index].Hex_State_this = Hex_state_discover.Main_mine;
                Hex_Datas_Mine.Add(Hex_Datas_Stage[set_index]);
                // Only mines leave the mine-free list; time cells and items stay in it.
                Hex_Datas_Unmine_Covered.Remove(Hex_Datas_Stage[set_index]);
                Mine_count -= 1;
            }

        }
        //布时间
        if(Game_manager.Game_Mode_this == Game_mode.Challenge)
        {
            while (Time_count > 0)
            {
                int set_index = UnityEngine.Random.Range(0, Hex_count);
                if (Hex_Datas_Stage[set_index].Hex_State_this == Hex_state_discover.nai)
                {
                    Hex_Datas_Stage[set_index].Hex_State_this = Hex_state_discover.Main_time;
                    Time_count -= 1;
                }
            }
            //设置挑战模式起点
            bool done = true;
            // Places exactly one entry cell: the flag is cleared on the first plain cell found.
            while(done)
            {
                int set_index = UnityEngine.Random.Range(0, Hex_count);
                if (Hex_Datas_Stage[set_index].Hex_State_this == Hex_state_discover.nai)
                {
                    Hex_Datas_Stage[set_index].Hex_State_this = Hex_state_discover.Main_entry;
                    done = false;
                }
            }
        } 
        //设置炸弹
        if(Game_manager.Game_Mode_this == Game_mode.New_play)
        {
            while (Bombs_count > 0)
            {
                int set_index = UnityEngine.Random.Range(0, Hex_count);
                if (Hex_Datas_Stage[set_index].Hex_State_this == Hex_state_discover.nai)
                {
                    // The int overload excludes its upper bound, so the state is drawn from
                    // Main_bomb up to the enum value just below Main_bomb_8.
                    Hex_Datas_Stage[set_index].Hex_State_this = (Hex_state_discover)UnityEngine.Random.Range((int)Hex_state_discover.Main_bomb,(int) Hex_state_discover.Main_bomb_8);
                    Debug.Log(Hex_Datas_Stage[set_index].Hex_State_this.ToString());
                    Bombs_count -= 1;
                }
            }
            //设置巧克力、拆除工具与人
            _set_items(Hex_state_discover.Main_choco, Chocolate_count);
            _set_items(Hex_state_discover.Main_dismantle, Dismantle_count);
            _set_items(Hex_state_discover.Main_man, Aim_human_count);
            //设置新模式起点
            bool done = true;
            while(done)
            {
                int set_index = UnityEngine.Random.Range(0, Hex_count);
                if (Hex_Datas_Stage[set_index].Hex_State_this == Hex_state_discover.nai)
                {
                    Hex_Datas_Stage[set_index].Hex_State_this = Hex_state_discover.Main_entry;
                    done = false;
                }
            }
        }
    }
    /// <summary>
    /// Same rejection sampling for any single state. It counts down its own parameter, so the
    /// caller's field, such as Chocolate_count, keeps its value.
    /// </summary>
    void _set_items(Hex_state_discover in_state, int in_count)
    {
        while (in_count > 0)
        {
            int set_index = UnityEngine.Random.Range(0, Hex_count);
            if (Hex_Datas_Stage[set_index].Hex_State_this == Hex_state_discover.nai)
            {
                Hex_Datas_Stage[set_index].Hex_State_this = in_state;
                in_count -= 1;
            }
        }
    }
    /// <summary>
    /// Moves the mine off one cell. It relies on Mine_count being 0 after setup, so adding one
    /// places a single new mine on a plain cell other than the one being cleared. The cleared cell
    /// turns plain, the new cell joins Hex_Datas_Mine and leaves the mine-free list, the cleared
    /// cell leaves Hex_Datas_Mine, and every neighbour count is recomputed because counts change
    /// around both spots.
    /// </summary>
    public void _reset_hex(Hex_data in_hex_data)
    {
        //*为这一个重新布雷
        Mine_count += 1;
        int set_zero_index = Hex_Datas_Stage.IndexOf(in_hex_data);
        
        while (Mine_count > 0)
        {
            int set_index = UnityEngine.Random.Range(0, Hex_count);
            if (Hex_Datas_Stage[set_index].Hex_State_this == Hex_state_discover.nai && set_index != set_zero_index)
            {
                Hex_Datas_Stage[set_index].Hex_State_this = Hex_state_discover.Main_mine;
                in_hex_data.Hex_State_this = Hex_state_discover.nai;
                Hex_Datas_Mine.Add(Hex_Datas_Stage[set_index]);
                Hex_Datas_Unmine_Covered.Remove(Hex_Datas_Stage[set_index]);
                Mine_count -= 1;
            }

        }
        Hex_Datas_Mine.Remove(in_hex_data);
        _set_mine_round_count();
    }
    /// <summary>
    /// 设置六边格子的坐标
    /// </summary>
    public void _set_hex_index_and_pos()
    {
        // Lays the cells out row by row. With N = Hex_group_count, rows run from -(N-1) to N-1 and
        // hold N, N+1 up to 2N-1 cells at row 0, then back down to N. For N = 2 the indexes split
        // as row -1: 0-1, row 0: 2-4, row 1: 5-6. row_ind is the position within the row.
        int max_ind = 0;
        int row_num = -Game_manager.Hex_group_count + 1;
        int how_many = Game_manager.Hex_group_count;
        Vector2 v2_origin = new Vector2(0, 0);
        Vector2 v2_06 = Game_manager.hex_v2_06 * hex_distance;
        Vector2 v2_02 = Game_manager.hex_v2_02 * hex_distance;
        Vector2 v2_04 = Game_manager.hex_v2_04 * hex_distance;
        Vector2 v2_03 = Game_manager.hex_v2_03 * hex_distance;
        // Every position is measured from this start point, N-1 steps of v2_06 from the origin;
        // rows at or above 0 step along v2_02 per row, rows below 0 along v2_04, and cells step
        // along v2_03 within a row.
        Vector2 v2_origin_start = v2_origin + (Game_manager.Hex_group_count - 1) * v2_06;
        for (int i = 0; i < Game_manager.Hex_group_count; i++)
        {
            // Rings are appended without clearing; _destroy_all_hex empties them before a rebuild.
            Hex_circle_groups.Add(new List<Hex_data>());
        }
        for (int j = 0; j < Hex_Datas_Stage.Count; j++)
        {
            Hex_Datas_Stage[j].row_num = row_num;
            Hex_Datas_Stage[j].row_ind = j - max_ind;
            // The quotient is 1 exactly when the offset from the row's first index reaches the row
            // length; that cell is then moved to index 0 of the next row, and the length grows by
            // one through row 0 and shrinks after it.
            if ((j - max_ind) / how_many > 0)
            {
                max_ind = j;
                row_num += 1;
                Hex_Datas_Stage[j].row_num = row_num;
                Hex_Datas_Stage[j].row_ind = 0;
                if (row_num <= 0)
                {
                    how_many += 1;
                }
                else
                {
                    how_many -= 1;
                }

            }

            if (row_num >= 0)
            {
                Hex_Datas_Stage[j].Hex_Element_this.transform.localPosition = v2_origin_start + (Mathf.Abs(Hex_Datas_Stage[j].row_num) * v2_02) + (Mathf.Abs(Hex_Datas_Stage[j].row_ind) * v2_03);
            }
            else
            {
                Hex_Datas_Stage[j].Hex_Element_this.transform.localPosition = v2_origin_start + (Mathf.Abs(Hex_Datas_Stage[j].row_num) * v2_04) + (Mathf.Abs(Hex_Datas_Stage[j].row_ind) * v2_03);
            }
            // how_many_end is this row's length, 2N-1-|row|, and how_many_start is how many cells
            // at each end of the row belong to rings further out than the row's own ring.
            int how_many_start = Game_manager.Hex_group_count - Mathf.Abs(Hex_Datas_Stage[j].row_num) - 1;
            int how_many_end = Game_manager.Hex_group_count + (Game_manager.Hex_group_count - 1) - Mathf.Abs(Hex_Datas_Stage[j].row_num);
            //左右的进组
            if (Hex_Datas_Stage[j].row_ind >= how_many_start && Hex_Datas_Stage[j].row_ind <= how_many_end - 1 - how_many_start)
            {
                // The middle stretch of a row joins ring N-1-|row|. The outer rows (|row| = N-1)
                // fall here entirely and form ring 0, and on row 0 only row_ind N-1 does, forming
                // the centre ring N-1.
                Hex_circle_groups[Game_manager.Hex_group_count - 1 - Mathf.Abs(Hex_Datas_Stage[j].row_num)].Add(Hex_Datas_Stage[j]);
                // In every branch ani_time_plex is N minus the ring index: N for the outer ring
                // down to 1 for the centre.
                Hex_Datas_Stage[j].Hex_Element_this.ani_time_plex = Game_manager.Hex_group_count - (Game_manager.Hex_group_count - 1 - Mathf.Abs(Hex_Datas_Stage[j].row_num));
            }
            //东南西北的进组
            else if (Hex_Datas_Stage[j].row_ind < how_many_end / 2)
            {

                // Cells nearer the start of the row take their distance from that end as ring
                // index; for N = 2 on row 0 (length 3), row_ind 0 gives ring 0.
                Hex_circle_groups[Hex_Datas_Stage[j].row_ind].Add(Hex_Datas_Stage[j]);
                Hex_Datas_Stage[j].Hex_Element_this.ani_time_plex = Game_manager.Hex_group_count - Hex_Datas_Stage[j].row_ind;
            }
            else
            {
                // The remaining cells take their distance from the row's last cell: row_ind 2 on
                // that row gives |2 - 3 + 1| = 0.
                Hex_circle_groups[Mathf.Abs(Hex_Datas_Stage[j].row_ind - how_many_end + 1)].Add(Hex_Datas_Stage[j]);
                Hex_Datas_Stage[j].Hex_Element_this.ani_time_plex = Game_manager.Hex_group_count - Mathf.Abs(Hex_Datas_Stage[j].row_ind - how_many_end + 1);
            }
        }
    }
    /// <summary>
    /// 设置六个临近方块的雷数
    /// </summary>
    public void _set_mine_round_count()
    {
        // Recomputes every cell's count from scratch. It reads row_num, so it must run after
        // _set_hex_index_and_pos.
        for (int i = 0; i < Hex_Datas_Stage.Count; i++)
        {
            _round_count_caculate(Hex_Datas_Stage[i]);
        }
    }
    /// <summary>
    /// 以下六个函数为受爆炸影响的格子,第一个格子仅为（0发传播）
    /// </summary>
    /// <param name="in_hex_data"></param>
    public List<Hex_data> _get_six_direct_0(Hex_data in_hex_data)
    {
        // Walks up to six cells into following rows, adding each cell it lands on. Adding the
        // current row's length, 2N-1-|row|, reaches the same row_ind in the next row; from row 0
        // on the rows shrink and row_eqa takes one off, giving row_ind one lower. A landing cell
        // outside the expected row ends the walk, and an index off the list fails the range test
        // on the next pass. With N = 2 from index 0: 0 + 2 = 2 (row 0, kept), then 2 + 3 - 1 = 4,
        // still row 0, so only cell 2 is returned.
        List<Hex_data> hex_end = new List<Hex_data>();
        int i_ind = Hex_Datas_Stage.IndexOf(in_hex_data);
        Hex_data data_here = in_hex_data;
        int row_eqa = 0;
        for (int i = 0; i < 6; i++)//传播6格
        {
            if (i_ind < Hex_Datas_Stage.Count && i_ind >= 0)
            {
                //偏移量
                row_eqa = (Hex_Datas_Stage[i_ind].row_num < 0) ? 0 : -1;
                data_here = Hex_Datas_Stage[i_ind];
                i_ind = i_ind + (Game_manager.Hex_group_count * 2 - 1) - Mathf.Abs(Hex_Datas_Stage[i_ind].row_num) + row_eqa;
                if (_ind_in_range(i_ind))
                {
                    if (Hex_Datas_Stage[i_ind].row_num == data_here.row_num + 1)
                    {
                        hex_end.Add(Hex_Datas_Stage[i_ind]);
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
        return hex_end;
    }
    public List<Hex_data> _get_six_direct_60(Hex_data in_hex_data)
    {
        // Same walk as _get_six_direct_0 one position later: +L+1 (row_ind one higher) while rows
        // grow, +L (same row_ind) once they shrink.
        List<Hex_data> hex_end = new List<Hex_data>();
        int i_ind = Hex_Datas_Stage.IndexOf(in_hex_data);
        Hex_data data_here = in_hex_data;
        int row_eqa = 0;
        for (int i = 0; i < 6; i++)//传播6格
        {
            if (i_ind < Hex_Datas_Stage.Count && i_ind >= 0)
            {
                //偏移量
                row_eqa = (Hex_Datas_Stage[i_ind].row_num < 0) ? 1 : 0;
                data_here = Hex_Datas_Stage[i_ind];
                i_ind = i_ind + (Game_manager.Hex_group_count * 2 - 1) - Mathf.Abs(Hex_Datas_Stage[i_ind].row_num) + row_eqa;
                if (_ind_in_range(i_ind))
                {
                    if (Hex_Datas_Stage[i_ind].row_num == data_here.row_num + 1)
                    {
                        hex_end.Add(Hex_Datas_Stage[i_ind]);
                    }
                    else
                    {
                        break;
                    }
                }

            }
        }
        return hex_end;
    }
    public List<Hex_data> _get_six_direct_120(Hex_data in_hex_data)
    {
        // Steps to each following index and stops when the row_num changes, giving up to six later
        // cells in the same row.
        List<Hex_data> hex_end = new List<Hex_data>();
        int i_ind = Hex_Datas_Stage.IndexOf(in_hex_data);
        Hex_data data_here = in_hex_data;
        for (int i = 0; i < 6; i++)//传播6格
        {
            if (i_ind < Hex_Datas_Stage.Count && i_ind >= 0)
            {
                data_here = Hex_Datas_Stage[i_ind];
                i_ind = i_ind + 1;
                if (_ind_in_range(i_ind))
                {
                    if (Hex_Datas_Stage[i_ind].row_num == data_here.row_num)
                    {
                        hex_end.Add(Hex_Datas_Stage[i_ind]);
                    }
                    else
                    {
                        break;
                    }
                }

            }
        }
        return hex_end;
    }
    public List<Hex_data> _get_six_direct_180(Hex_data in_hex_data)
    {
        // Walks up to six cells into preceding rows. While row_num <= 0 the step subtracts the
        // previous row's length, L-1, landing on the same row_ind; above row 0 the previous row is
        // one longer, and subtracting L lands on row_ind one higher.
        List<Hex_data> hex_end = new List<Hex_data>();
        int i_ind = Hex_Datas_Stage.IndexOf(in_hex_data);
        Hex_data data_here = in_hex_data;
        int row_eqa = 0;
        //往180度
        for (int i = 0; i < 6; i++)//传播6格
        {
            if (i_ind < Hex_Datas_Stage.Count && i_ind >= 0)
            {
                //偏移量
                row_eqa = (Hex_Datas_Stage[i_ind].row_num <= 0) ? 0 : -1;
                data_here = Hex_Datas_Stage[i_ind];
                i_ind = i_ind - (Game_manager.Hex_group_count * 2 - 1) + Mathf.Abs(Hex_Datas_Stage[i_ind].row_num + row_eqa) + 1;
                if (_ind_in_range(i_ind))//判断是否超出索引
                {
                    if (Hex_Datas_Stage[i_ind].row_num == data_here.row_num - 1)//判断是否出了本行
                    {
                        hex_end.Add(Hex_Datas_Stage[i_ind]);
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
        return hex_end;
    }
    public List<Hex_data> _get_six_direct_240(Hex_data in_hex_data)
    {
        // Like _get_six_direct_180 without the +1: row_ind one lower while row_num <= 0, the same
        // row_ind above row 0.
        List<Hex_data> hex_end = new List<Hex_data>();
        int i_ind = Hex_Datas_Stage.IndexOf(in_hex_data);
        Hex_data data_here = in_hex_data;
        int row_eqa = 0;
        for (int i = 0; i < 6; i++)//传播6格
        {
            if (i_ind < Hex_Datas_Stage.Count && i_ind >= 0)
            {
                //偏移量
                row_eqa = (Hex_Datas_Stage[i_ind].row_num <= 0) ? 0 : -1;
                data_here = Hex_Datas_Stage[i_ind];
                i_ind = i_ind - (Game_manager.Hex_group_count * 2 - 1) + Mathf.Abs(Hex_Datas_Stage[i_ind].row_num + row_eqa);
                if (_ind_in_range(i_ind))//判断是否超出索引
                {
                    if (Hex_Datas_Stage[i_ind].row_num == data_here.row_num - 1)//判断是否出了本行
                    {
                        hex_end.Add(Hex_Datas_Stage[i_ind]);
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
        return hex_end;
    }
    public List<Hex_data> _get_six_direct_300(Hex_data in_hex_data)
    {
        // Steps to each preceding index and stops when the row_num changes, giving up to six
        // earlier cells in the same row.
        List<Hex_data> hex_end = new List<Hex_data>();
        int i_ind = Hex_Datas_Stage.IndexOf(in_hex_data);
        Hex_data data_here = in_hex_data;
        for (int i = 0; i < 6; i++)//传播6格
        {
            if (i_ind < Hex_Datas_Stage.Count && i_ind >= 0)
            {
                data_here = Hex_Datas_Stage[i_ind];
                i_ind = i_ind - 1;
                if (_ind_in_range(i_ind))
                {
                    if (Hex_Datas_Stage[i_ind].row_num == data_here.row_num)
                    {
                        hex_end.Add(Hex_Datas_Stage[i_ind]);
                    }
                    else
                    {
                        break;
                    }

                }
            }
        }
        return hex_end;
    }
    /// <summary>
    /// 获取六方格数据（用于索引扫雷）
    /// </summary>
    /// <param name="in_hex_data"></param>
    /// <returns></returns>
    public List<Hex_data> _get_six_round(Hex_data in_hex_data)
    {
        // Returns up to six neighbours in a fixed order: the next and previous index in the same
        // row, two cells in row_num + 1, then two in row_num - 1. Each found neighbour's index is
        // also stored in in_hex_data.round, slots 0 to 5 in that order; slots for missing
        // neighbours keep their old values. A cell not on the stage gives IndexOf -1 and an empty
        // list. For N = 2 the centre cell, index 3, yields 4, 2, 6, 5, 1, 0.
        List<Hex_data> hex_end = new List<Hex_data>();
        int _ind = Hex_Datas_Stage.IndexOf(in_hex_data);
        //判断是否越界
        if (_ind < Hex_Datas_Stage.Count && _ind >= 0)
        {
            //1.求向后一格（如果在同一行）
            int _i_1 = _ind + 1;
            // Each candidate must stay in the expected row, which drops candidates that would wrap
            // into another row at either end.
            if (_ind_in_range(_i_1) && Hex_Datas_Stage[_i_1].row_num == in_hex_data.row_num)
            {
                hex_end.Add(Hex_Datas_Stage[_i_1]);
                //计数
                in_hex_data.round[0] = _i_1;
            }
            //2.求向前一格（如果在同一行）
            int _i_2 = _ind - 1;
            if (_ind_in_range(_i_2) && Hex_Datas_Stage[_i_2].row_num == in_hex_data.row_num)
            {
                hex_end.Add(Hex_Datas_Stage[_i_2]);
                //计数
                in_hex_data.round[1] = _i_2;
            }
            //3-6
            if (Hex_Datas_Stage[_ind].row_num < 0)
            {
                // Below row 0 the next row is one longer, so its neighbours sit at row_ind k and
                // k+1 (+L, +L+1); the previous row is one shorter, and subtracting its length,
                // 2N-1-|row-1|, lands on row_ind k, with k-1 beside it.
                int _ri_1 = _ind + (Game_manager.Hex_group_count * 2 - 1) - Mathf.Abs(Hex_Datas_Stage[_ind].row_num);
                if (_ind_in_range(_ri_1) && Hex_Datas_Stage[_ri_1].row_num == in_hex_data.row_num + 1)
                {
                    hex_end.Add(Hex_Datas_Stage[_ri_1]);
                    //计数
                    in_hex_data.round[2] = _ri_1;
                }
                int _ri_2 = _ind + (Game_manager.Hex_group_count * 2 - 1) - Mathf.Abs(Hex_Datas_Stage[_ind].row_num) + 1;
                if (_ind_in_range(_ri_2) && Hex_Datas_Stage[_ri_2].row_num == in_hex_data.row_num + 1)
                {
                    hex_end.Add(Hex_Datas_Stage[_ri_2]);
                    //计数
                    in_hex_data.round[3] = _ri_2;
                }
                int _o_ri_3 = _ind - (Game_manager.Hex_group_count * 2 - 1 - Mathf.Abs(Hex_Datas_Stage[_ind].row_num - 1));
                if (_ind_in_range(_o_ri_3) && Hex_Datas_Stage[_o_ri_3].row_num == in_hex_data.row_num - 1)
                {
                    hex_end.Add(Hex_Datas_Stage[_o_ri_3]);
                    //计数
                    in_hex_data.round[4] = _o_ri_3;
                }
                int _o_ri_4 = _ind - (Game_manager.Hex_group_count * 2 - 1 - Mathf.Abs(Hex_Datas_Stage[_ind].row_num - 1)) - 1;
                if (_ind_in_range(_o_ri_4) && Hex_Datas_Stage[_o_ri_4].row_num == in_hex_data.row_num - 1)
                {
                    hex_end.Add(Hex_Datas_Stage[_o_ri_4]);
                    //计数
                    in_hex_data.round[5] = _o_ri_4;
                }
            }
            //顶行
            if (Hex_Datas_Stage[_ind].row_num == 0)
            {
                // Row 0 is the longest row, so both neighbouring rows are one shorter and each
                // gives row_ind k and k-1.
                int _ri_1 = _ind + (Game_manager.Hex_group_count * 2 - 1) - Mathf.Abs(Hex_Datas_Stage[_ind].row_num);
                if (_ind_in_range(_ri_1) && Hex_Datas_Stage[_ri_1].row_num == in_hex_data.row_num + 1)
                {
                    hex_end.Add(Hex_Datas_Stage[_ri_1]);
                    //计数
                    in_hex_data.round[2] = _ri_1;
                }
                int _ri_2 = _ind + (Game_manager.Hex_group_count * 2 - 1) - Mathf.Abs(Hex_Datas_Stage[_ind].row_num) - 1;
                if (_ind_in_range(_ri_2) && Hex_Datas_Stage[_ri_2].row_num == in_hex_data.row_num + 1)
                {
                    hex_end.Add(Hex_Datas_Stage[_ri_2]);
                    //计数
                    in_hex_data.round[3] = _ri_2;
                }
                int _o_ri_3 = _ind - (Game_manager.Hex_group_count * 2 - 1 - Mathf.Abs(Hex_Datas_Stage[_ind].row_num - 1));
                if (_ind_in_range(_o_ri_3) && Hex_Datas_Stage[_o_ri_3].row_num == in_hex_data.row_num - 1)
                {
                    hex_end.Add(Hex_Datas_Stage[_o_ri_3]);
                    //计数
                    in_hex_data.round[4] = _o_ri_3;
                }
                int _o_ri_4 = _ind - (Game_manager.Hex_group_count * 2 - 1 - Mathf.Abs(Hex_Datas_Stage[_ind].row_num - 1)) - 1;
                if (_ind_in_range(_o_ri_4) && Hex_Datas_Stage[_o_ri_4].row_num == in_hex_data.row_num - 1)
                {
                    hex_end.Add(Hex_Datas_Stage[_o_ri_4]);
                    //计数
                    in_hex_data.round[5] = _o_ri_4;
                }
            }

            //撷取右行6
            if (Hex_Datas_Stage[_ind].row_num > 0)
            {
                // Above row 0 the next row is shorter (row_ind k and k-1) and the previous row
                // longer, so subtracting its length lands on row_ind k and the second neighbour is
                // k+1.
                int _ri_1 = _ind + (Game_manager.Hex_group_count * 2 - 1) - Mathf.Abs(Hex_Datas_Stage[_ind].row_num);
                if (_ind_in_range(_ri_1) && Hex_Datas_Stage[_ri_1].row_num == in_hex_data.row_num + 1)
                {
                    hex_end.Add(Hex_Datas_Stage[_ri_1]);
                    //计数
                    in_hex_data.round[2] = _ri_1;
                }
                int _ri_2 = _ind + (Game_manager.Hex_group_count * 2 - 1) - Mathf.Abs(Hex_Datas_Stage[_ind].row_num) - 1;
                if (_ind_in_range(_ri_2) && Hex_Datas_Stage[_ri_2].row_num == in_hex_data.row_num + 1)
                {
                    hex_end.Add(Hex_Datas_Stage[_ri_2]);
                    //计数
                    in_hex_data.round[3] = _ri_2;
                }
                int _o_ri_3 = _ind - (Game_manager.Hex_group_count * 2 - 1 - Mathf.Abs(Hex_Datas_Stage[_ind].row_num - 1));
                if (_ind_in_range(_o_ri_3) && Hex_Datas_Stage[_o_ri_3].row_num == in_hex_data.row_num - 1)
                {
                    hex_end.Add(Hex_Datas_Stage[_o_ri_3]);
                    //计数
                    in_hex_data.round[4] = _o_ri_3;
                }
                int _o_ri_4 = _ind - (Game_manager.Hex_group_count * 2 - 1 - Mathf.Abs(Hex_Datas_Stage[_ind].row_num - 1)) + 1;
                if (_ind_in_range(_o_ri_4) && Hex_Datas_Stage[_o_ri_4].row_num == in_hex_data.row_num - 1)
                {
                    hex_end.Add(Hex_Datas_Stage[_o_ri_4]);
                    //计数
                    in_hex_data.round[5] = _o_ri_4;
                }
            }
        }
        return hex_end;
    }
    /// <summary>
    /// 比较好的一种解决方案
    /// </summary>
    /// <param name="in_hex_data"></param>
    public void _uncover_six_round(Hex_data in_hex_data)
    {
        // Opens every neighbour and redraws it, mines included.
        List<Hex_data> temp_hex_datas = _get_six_round(in_hex_data);
        for (int i = 0; i < temp_hex_datas.Count; i++)
        {
            temp_hex_datas[i].Hex_Element_this._uncover();
            temp_hex_datas[i].Hex_Element_this._set_sprite();
        }
    }
    /// <summary>
    /// 不覆盖失败时扫出来的标记的雷扫前六方格
    /// </summary>
    /// <param name="in_hex_data"></param>
    public void _uncover_six_round_marked(Hex_data in_hex_data)
    {
        // Same as _uncover_six_round, except neighbours that are mines under a marked cover stay
        // covered with their mark.
        List<Hex_data> temp_hex_datas = _get_six_round(in_hex_data);
        for (int i = 0; i < temp_hex_datas.Count; i++)
        {
            if(!(temp_hex_datas[i].Hex_State_this == Hex_state_discover.Main_mine && temp_hex_datas[i].Hex_cover_this == Hex_cover.Main_covered_marked))
            {
            temp_hex_datas[i].Hex_Element_this._uncover();
            temp_hex_datas[i].Hex_Element_this._set_sprite();
            }
        }
    }
    /// <summary>
    /// 在游戏结束前扫雷位置
    /// </summary>
    /// <param name="in_hex_data"></param>
    public void _uncover_six_round_mine(Hex_data in_hex_data)
    {
        // Passes each neighbour to its element's _is_mine_uncover instead of opening it here.
        List<Hex_data> temp_hex_datas = _get_six_round(in_hex_data);
        for (int i = 0; i < temp_hex_datas.Count; i++)
        {
            temp_hex_datas[i].Hex_Element_this._is_mine_uncover();
        }
    }
    /// <summary>
    /// 太极
    /// </summary>
    /// <param name="in_hex_data"></param>
    public void _uncover_six_bomb_01(Hex_data in_hex_data)
    {
        // Six-neighbour blast. The bomb cell becomes Main_bomb_do and is redrawn; each
        // neighbouring mine changes state to Main_mine_dismantled, so _round_count_caculate stops
        // counting it and _get_sprite draws it by that state's name; then every neighbour is
        // opened.
        List<Hex_data> temp_hex_datas = _get_six_round(in_hex_data);
        in_hex_data.Hex_State_this = Hex_state_discover.Main_bomb_do;
        in_hex_data.Hex_Element_this._set_sprite();
        for (int i = 0; i < temp_hex_datas.Count; i++)
        {
            if(temp_hex_datas[i].Hex_State_this == Hex_state_discover.Main_mine)
            {
                temp_hex_datas[i].Hex_State_this = Hex_state_discover.Main_mine_dismantled;
            }
            temp_hex_datas[i].Hex_Element_this._uncover();
        }
    }
    public void _uncover_six_bomb_02(Hex_data in_hex_data)
    {
        // Line blasts walk one direction from the bomb and set is_dismantled on each cell before
        // opening it; a mine hit this way keeps its Main_mine state, and _get_sprite gives it the
        // "mine_dismantled" sprite.
        List<Hex_data> temp_hex_datas = _get_six_direct_0(in_hex_data);
        in_hex_data.Hex_State_this = Hex_state_discover.Main_bomb_do;
        in_hex_data.Hex_Element_this._set_sprite();
        for (int i = 0; i < temp_hex_datas.Count; i++)
        {
            temp_hex_datas[i].is_dismantled = true;
            temp_hex_datas[i].Hex_Element_this._uncover();
        }
    }
    public void _uncover_six_bomb_03(Hex_data in_hex_data)
    {
        // Line blast along _get_six_direct_60's direction, handled as in _uncover_six_bomb_02.
        List<Hex_data> temp_hex_datas = _get_six_direct_60(in_hex_data);
        in_hex_data.Hex_State_this = Hex_state_discover.Main_bomb_do;
        in_hex_data.Hex_Element_this._set_sprite();
        for (int i = 0; i < temp_hex_datas.Count; i++)
        {
            temp_hex_datas[i].is_dismantled = true;
            temp_hex_datas[i].Hex_Element_this._uncover();
        }
    }
    public void _uncover_six_bomb_04(Hex_data in_hex_data)
    {
        // Line blast through later cells of the bomb's own row.
        List<Hex_data> temp_hex_datas = _get_six_direct_120(in_hex_data);
        in_hex_data.Hex_State_this = Hex_state_discover.Main_bomb_do;
        in_hex_data.Hex_Element_this._set_sprite();
        for (int i = 0; i < temp_hex_datas.Count; i++)
        {
            temp_hex_datas[i].is_dismantled = true;
            temp_hex_datas[i].Hex_Element_this._uncover();
        }
    }
    public void _uncover_six_bomb_05(Hex_data in_hex_data)
    {
        // Line blast into preceding rows along _get_six_direct_180.
        List<Hex_data> temp_hex_datas = _get_six_direct_180(in_hex_data);
        in_hex_data.Hex_State_this = Hex_state_discover.Main_bomb_do;
        in_hex_data.Hex_Element_this._set_sprite();
        for (int i = 0; i < temp_hex_datas.Count; i++)
        {
            temp_hex_datas[i].is_dismantled = true;
            temp_hex_datas[i].Hex_Element_this._uncover();
        }
    }
    public void _uncover_six_bomb_06(Hex_data in_hex_data)
    {
        // Line blast into preceding rows along _get_six_direct_240.
        List<Hex_data> temp_hex_datas = _get_six_direct_240(in_hex_data);
        in_hex_data.Hex_State_this = Hex_state_discover.Main_bomb_do;
        in_hex_data.Hex_Element_this._set_sprite();
        for (int i = 0; i < temp_hex_datas.Count; i++)
        {
            temp_hex_datas[i].is_dismantled = true;
            temp_hex_datas[i].Hex_Element_this._uncover();
        }
    }
    public void _uncover_six_bomb_07(Hex_data in_hex_data)
    {
        // Line blast through earlier cells of the bomb's own row.
        List<Hex_data> temp_hex_datas = _get_six_direct_300(in_hex_data);
        in_hex_data.Hex_State_this = Hex_state_discover.Main_bomb_do;
        in_hex_data.Hex_Element_this._set_sprite();
        for (int i = 0; i < temp_hex_datas.Count; i++)
        {
            temp_hex_datas[i].is_dismantled = true;
            temp_hex_datas[i].Hex_Element_this._uncover();
        }
    }
    public void _uncover_six_bomb_08(Hex_data in_hex_data)
    {
        List<Hex_data> temp_hex_datas = _get_six_direct_0(in_hex_data);
        in_hex_data.Hex_State_this = Hex_state_discover.Main_bomb_do;
        in_hex_data.Hex_Element_this._set_sprite();
        for (int i = 0; i < temp_hex_datas.Count; i++)
        {
            temp_hex_datas[i].is_dismantled = true;
            temp_hex_datas[i].Hex_Element_this._uncover();
        }
    }

    public void _enable_six_round(Hex_data in_hex_data)
    {
        // Enables the neighbours and redraws them, so a covered new-play cell switches from the
        // "disable" sprite to its cover sprite.
        List<Hex_data> temp_hex_datas = _get_six_round(in_hex_data);
        for (int i = 0; i < temp_hex_datas.Count; i++)
        {
            temp_hex_datas[i].is_enabled = true;
            temp_hex_datas[i].Hex_Element_this._set_sprite();
        }
    }
    public void _round_count_caculate(Hex_data in_hex_data)
    {
        // Counts neighbours whose state is exactly Main_mine; mines in the Main_mine_dismantled
        // state, bombs and items are not counted. The 0-6 total is cast straight into
        // Mine_count_round, whose name _get_sprite uses as a sprite key.
        int Mine_count_plex = 0;
        List<Hex_data> temp_hex_Datas = _get_six_round(in_hex_data);
        for (int i = 0; i < temp_hex_Datas.Count; i++)
        {
            if (temp_hex_Datas[i].Hex_State_this == Hex_state_discover.Main_mine)
            {
                Mine_count_plex++;
            }
        }
        in_hex_data.Mine_Count_Round_this = (Mine_count_round)Mine_count_plex;
    }
    private bool _ind_in_range(int in_index)
    {
        return (in_index < Hex_Datas_Stage.Count && in_index >= 0);
    }
    public Sprite _get_sprite(Hex_data in_hex_data)
    {
        // Looks sprites up by name in Game_manager.Hex_Sprites, mostly through enum ToString, so
        // each enum member that can reach here needs a key of the same name. Uncovered plain cells
        // show their count, mines show "mine" or "mine_dismantled", and other states show their
        // own name unless the owning stage's is_output_num_infor asks for the count. Covered cells
        // show their cover state's name, or "disable" while not enabled.
        if (in_hex_data.Hex_cover_this == Hex_cover.uncovered)
        {
            if (in_hex_data.Hex_State_this == Hex_state_discover.nai)
            {
                return Game_manager.Hex_Sprites[in_hex_data.Mine_Count_Round_this.ToString()];
            }
            else if (in_hex_data.Hex_State_this == Hex_state_discover.Main_mine)
            {
                if (in_hex_data.is_dismantled)
                {
                    return Game_manager.Hex_Sprites["mine_dismantled"];
                }
                return Game_manager.Hex_Sprites["mine"];

            }
            else
            {
                if (in_hex_data.Play_stage_control_this.is_output_num_infor)
                {
                    return Game_manager.Hex_Sprites[in_hex_data.Mine_Count_Round_this.ToString()];
                }
                return Game_manager.Hex_Sprites[in_hex_data.Hex_State_this.ToString()];
            }
        }
        else
        {
            if (in_hex_data.is_enabled)
            {
                return Game_manager.Hex_Sprites[in_hex_data.Hex_cover_this.ToString()];
            }
            else
            {
                return Game_manager.Hex_Sprites["disable"];
            }
        }
    }
    void _uncover_all()
    {
        // Opens every cell; Update binds this to the P key.
        for (int i = 0; i < Hex_Datas_Stage.Count; i++)
        {
            Hex_Datas_Stage[i].Hex_Element_this._uncover();
        }
    }
    public void _reset_uncover_sprite(bool in_bool)
    {
        // Subscribed in Start to My_Switch_num_to_info's click event. Only uncovered cells are
        // redrawn because the flag has no effect on the covered branch of _get_sprite.
        is_output_num_infor = in_bool;
        for (int i = 0; i < Hex_Datas_Stage.Count; i++)
        {
            if (Hex_Datas_Stage[i].Hex_cover_this == Hex_cover.uncovered)
            {
                Hex_Datas_Stage[i].Hex_Element_this._set_sprite();
            }
        }
    }
    public void _uncover_one_mine()
    {
        // Counts found mines against Game_manager.Mine_count and runs _game_over one second after
        // the target is reached. Start and _game_reinitialize zero the counter, overriding its
        // field value of 3.
        Mine_count_to_add ++;
        if(Mine_count_to_add >= Game_manager.Mine_count)
        {
            Invoke("_game_over",1);
        }
    }
    /// <summary>
    /// 获赛最后全部扫雷
    /// </summary>
    IEnumerator _uncover_all_mine()
    {
        // Opens the mines in placement order, 0.1 s apart, so the reveal takes about 0.1 s per
        // mine.
        for (int i = 0; i < Hex_Datas_Mine.Count; i++)
        {
            Hex_Datas_Mine[i].Hex_Element_this._uncover();
            yield return new WaitForSeconds(0.1f);
        }
    }
    public void start_uncover_all_mine()
    {
        // Stopping by name first means a second call restarts the reveal instead of running two at
        // once; StopCoroutine with a string stops coroutines started with that same string, as
        // this one is.
        StopCoroutine("_uncover_all_mine");
        StartCoroutine("_uncover_all_mine");
    }
    public void _set_hexs_orders()
    {
        for (int i = 0; i < Hex_Datas_Stage.Count; i++)
        {
            Hex_Datas_Stage[i].Hex_Element_this._set_mine_order();
        }
    }
    /// <summary>
    /// Only stores the result, stops the clock and shows GB_all_mask; the round itself ends when
    /// _game_over runs.
    /// </summary>
    public void invoke_game_over(Game_result GR)
    {
        this_GR = GR;
        is_timing = false;
        GB_all_mask.SetActive(true);
    }
    void _game_over()
    {
        // The mask shown by invoke_game_over is hidden first. The shared game_over flag lets the
        // rest run once per round, so the timer, the traditional win check and the delayed Invoke
        // cannot record twice; Start clears the flag for the next round.
        GB_all_mask.SetActive(false);
        if (!Game_manager.game_over)
        {
            // Relies on the enum order of Game_result: any result at or above win counts as a win.
            if (this_GR >= Game_result.win)
            {
                Ani_this.SetBool("win_in", true);
            }
            else
            {
                Ani_this.SetBool("lose_in", true);
            }
            Ani_this_sub.SetBool("game_over", true);
            Ani_this_sub.SetInteger("game_result", (int)this_GR);
            is_timing = false;
            Game_manager.game_over = true;
            // Each round that passes the guard appends and saves a record of its time and score;
            // challenge and new-play also replace their best record when the score is strictly
            // higher, and tell the animator.
            Record _record = new Record(DateTime.Now, Game_manager.Game_Mode_this, this_GR, Ca_cost_time, Ca_Score);
            if (Game_manager.Game_Mode_this == Game_mode.Challenge)
            {
                
                if (_record.score > Game_manager.Best_record_cha.score)
                {
                    Ani_this_sub.SetBool("is_new_record", true);
                    Game_manager.Best_record_cha = _record;
                }
            }
            if (Game_manager.Game_Mode_this == Game_mode.New_play)
            {
                
                if (_record.score > Game_manager.Best_record_new.score)
                {
                    Ani_this_sub.SetBool("is_new_record", true);
                    Game_manager.Best_record_new = _record;
                }
            }

            Game_manager.Records.Add(_record);
            Game_manager._save_record();

            // Zeroed so the mine counter of _uncover_one_mine starts over.
            Mine_count_to_add = 0;
        }


    }
    public void _get_menu()
    {
        // Flips the menu state and pushes it to the animator.
        menu_is_on = !menu_is_on;
        Ani_this.SetBool("menu_on", menu_is_on);


    }
    public void _click_control_game_view_h(float offset)
    {
        // Sets a per-frame pan that Update keeps applying until a call with 0 stops it; each call
        // replaces the whole vector, so only one axis moves at a time.
        v3_offset = new Vector3(offset, 0, 0);

    }
    public void _click_control_game_view_v(float offset)
    {
        v3_offset = new Vector3(0, offset, 0);

    }
    public void _game_view_move(Vector3 in_v3)
    {
        // Moves the scroll content directly by a fixed amount per frame, not per second.
        RectTransform _content = ScrollRect_this.content;
        _content.localPosition += in_v3;

    }
    public void _game_restart()
    {
        // Resets level and round, writes the mode's board settings into Game_manager's static
        // fields, and reloads this scene so a fresh instance rebuilds the board from them in
        // Start; fields on this object are not carried over.
        Game_level = 1;
        Game_round = 1;
        switch(Game_manager.Game_Mode_this)
        {
            case Game_mode.Traditional:
            break;
            case Game_mode.Challenge:
            Game_manager.Hex_group_count = 5;
            // Game_manager.Mine_count becomes 5% of the cells, truncated. In these modes the
            // board's own mine count comes from _game_data_set, while this value is the target
            // _uncover_one_mine compares against.
            Game_manager.Mine_count = (int)(Game_manager._hex_count(Game_manager.Hex_group_count) * 0.05f);
            break;
             case Game_mode.New_play:
            Game_manager.Hex_group_count = 15;
            Game_manager.Mine_count = (int)(Game_manager._hex_count(Game_manager.Hex_group_count) * 0.05f);
            break;
        }
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);


    }
    public void _go_back()
    {
        // LoadScene completes on the next frame, so GetActiveScene still names this scene here,
        // and storing it lets the loaded scene come back.
        SceneManager.LoadScene(Game_manager.last_scene_name);
        Game_manager.last_scene_name = SceneManager.GetActiveScene().name;

    }
    public void _go_set(bool in_bool)
    {
        // Closing the options panel applies the new settings at once.
        Ani_this.SetBool("option_on", in_bool);
        if (!in_bool)
        {
            _option_apply();
        }

    }
    public void _use_chocolate()
    {

        // Spends one chocolate from the player's stock and drops Handle_speed_rate to 0.7; with
        // none left nothing happens.
        if (Ca_Chocolate_count > 0)
        {
            Ca_Chocolate_count -= 1;
            Handle_speed_rate = 0.7f;
        }
        else
        {
        }

    }
    private void _handle_rate_caculate()
    {

        // 0.005 / (1 / fixedDeltaTime) equals 0.005 * fixedDeltaTime: at a 0.02 s step the rate
        // moves 0.0001 per step, so climbing from 0.7 back to 1 takes 3000 steps, 60 s. After that
        // it hovers within one step of 1, because it rises whenever it is at or below 1.
        float rate_speed = 0.005f / (1f / Time.fixedDeltaTime);
        if (Handle_speed_rate > 1f)
        {
            Handle_speed_rate -= rate_speed;
        }
        else
        {
            Handle_speed_rate += rate_speed;
        }

    }
    public void _detcet_game()
    {
        // Only the traditional mode wins this way: once no mine-free cell remains in
        // Hex_Datas_Unmine_Covered, the result is set to win and _game_over runs at once.
        if (Game_manager.Game_Mode_this == Game_mode.Traditional)
        {
            if (Hex_Datas_Unmine_Covered.Count <= 0)
            {
                this_GR = Game_result.win;
                _game_over();
            }
        }
    }
    public void _set_rect_size()
    {
        //找到scrollview最小边为基准，适应
        if (Scroll_rect.rect.width <= Scroll_rect.rect.height)
        {
            if ((Game_manager.hex_v2_01.y * (Game_manager.Hex_group_count + 2) * hex_distance) <= (Scroll_rect.rect.height / 2))
            {
                Content_rect.sizeDelta = new Vector2(Scroll_rect.rect.height, Scroll_rect.rect.height);
            }
            else
            {
                Content_rect.sizeDelta = new Vector2((Game_manager.hex_v2_01.y * (Game_manager.Hex_group_count + 2)), (Game_manager.hex_v2_01.y * (Game_manager.Hex_group_count + 2))) * 2 * hex_distance;
            }


        }
        else
        {
            if ((Game_manager.hex_v2_02.y * (Game_manager.Hex_group_count + 2) * hex_distance) <= (Scroll_rect.rect.width / 2))
            {
                Content_rect.sizeDelta = new Vector2(Scroll_rect.rect.width, Scroll_rect.rect.width);
            }
            else
            {
                Content_rect.sizeDelta = new Vector2((Game_manager.hex_v2_02.y * (Game_manager.Hex_group_count + 2)), (Game_manager.hex_v2_02.y * (Game_manager.Hex_group_count + 2))) * 2 * hex_distance;
            }
        }
    }
    public void _time_output()
    {
        // Called every frame from Update, and each mode writes its own labels. While is_timing is
        // false, start_time follows Time.time, so timing always begins from zero.
        if (Game_manager.Game_Mode_this == Game_mode.Traditional)
        {
            if (is_timing)
            {
                // Splits elapsed seconds into hh:mm:ss plus hundredths: 3725.5 s gives
                // 01:02:05:50.
                Ca_cost_time = Time.time - start_time;
                int hour = 0;
                int min = 0;
                int sec = 0;
                int ms = 0;
                hour = (int)Ca_cost_time / 3600;
                min = (int)(Ca_cost_time - hour * 3600) / 60;
                sec = (int)(Ca_cost_time - hour * 3600 - min * 60);
                ms = (int)((Ca_cost_time - (int)Ca_cost_time) * 100);
                time_output.text = hour.ToString().PadLeft(2, '0') + ":" + min.ToString().PadLeft(2, '0') + ":" + sec.ToString().PadLeft(2, '0') + ":" + ms.ToString().PadLeft(2, '0');
                // Both labels show the same time string in this mode.
                time_output_X.text = hour.ToString().PadLeft(2, '0') + ":" + min.ToString().PadLeft(2, '0') + ":" + sec.ToString().PadLeft(2, '0') + ":" + ms.ToString().PadLeft(2, '0');
            }
            else
            {
                start_time = Time.time;
            }
        }
        if (Game_manager.Game_Mode_this == Game_mode.Challenge)
        {
            if (is_timing)
            {
                // Counts down from limit_time. At 0 the round ends with Game_result.end, the label
                // is pinned to 0.00 s and timing stops, while time_output_X shows elapsed time
                // alongside.
                float plex_time = limit_time - (Time.time - start_time);
                Ca_cost_time = Time.time - start_time;
                if (plex_time > 0)
                {
                    time_output.text = plex_time.ToString("f2") + " s";
                }
                else
                {
                    this_GR = Game_result.end;
                    _game_over();
                    plex_time = 0f;
                    is_timing = false;
                    time_output.text = plex_time.ToString("f2") + " s";

                }
                time_output_X.text = (Ca_cost_time).ToString("f2") + " s";
            }
            else
            {
                // The challenge score label is refreshed only while the clock is stopped.
                score_output.text = Ca_Score.ToString().PadLeft(8, '0');
                start_time = Time.time;
            }

        }
        if (Game_manager.Game_Mode_this == Game_mode.New_play)
        {
            if (is_timing)
            {
                Ca_cost_time = Time.time - start_time;
                time_output_X.text = (Ca_cost_time).ToString("f2") + "s";
            }
            else
            {
                start_time = Time.time;
            }
            // New-play shows the score in both labels, padded to eight digits; negatives get a
            // leading "- ", so the starting -200 reads "- 00000200".
            if (Ca_Score >= 0)
            {
                time_output.text = Ca_Score.ToString().PadLeft(8, '0');
                score_output.text = Ca_Score.ToString().PadLeft(8, '0');
            }
            else
            {
                time_output.text = "- " + Mathf.Abs(Ca_Score).ToString().PadLeft(8, '0');
                score_output.text = "- " + Mathf.Abs(Ca_Score).ToString().PadLeft(8, '0');
            }

        }

    }
    /// <summary>
    /// 0级开局自动搜寻level 0散开
    /// </summary>
    void _good_start()
    {
         // Waits ani_time * Hex_group_count seconds before opening the first cell; with animation
         // off the delay is 0.
         Invoke("_invoke_good_start", Game_manager.ani_time * Game_manager.Hex_group_count);
    }
    void _invoke_good_start()
    {
        //没有空的0格时不自动开局，以免无限循环
        good_start_done = !Hex_Datas_Stage.Exists(hex => hex.Hex_State_this == Hex_state_discover.nai && hex.Mine_Count_Round_this == Mine_count_round.Main_num0);
        while (!good_start_done)
        {
            // Draws random cells until it finds a plain one with no neighbouring mines. That cell
            // is opened, and the content is shifted by the negative of the cell's local position
            // to bring the cell into view.
            int step_0_temp_int = UnityEngine.Random.Range(0, Hex_Datas_Stage.Count);
            if (Hex_Datas_Stage[step_0_temp_int].Hex_State_this == Hex_state_discover.nai &&
                Hex_Datas_Stage[step_0_temp_int].Mine_Count_Round_this == Mine_count_round.Main_num0
                )
            {
                good_start_done = true;
                Hex_Datas_Stage[step_0_temp_int].Hex_Element_this._uncover();
                Content_rect.localPosition = -Hex_Datas_Stage[step_0_temp_int].Hex_Element_this.transform.localPosition;
            }
        }
    }
    /// <summary>
    /// 销毁所有遗留的方格
    /// </summary>
    public void _destroy_all_hex()
    {
        // Destroys each cell's view and empties the stage, mine, mine-free and ring lists, so the
        // next _game_initialize and _set_hex_index_and_pos start from nothing.
        for (int i = 0; i < Hex_Datas_Stage.Count; i++)
        {
            Destroy(Hex_Datas_Stage[i].Hex_Element_this.gameObject);
        }
        Hex_Datas_Stage.Clear();
        Hex_Datas_Mine.Clear();
        Hex_Datas_Unmine_Covered.Clear();
        Hex_circle_groups.Clear();
    }
    /// <summary>
    /// 寻找最近的格子并返回坐标
    /// </summary>
    /// <returns></returns>
    public Vector3 _traverse_get_position(Boom_behv in_BH)
    {
        // Snaps a dropped bomb to the nearest cell by scanning every cell and comparing local
        // positions, so the bomb and the cells must share one parent space. Returns that cell's
        // position, or the zero vector when the stage is empty.
        Vector3 v3_this = new Vector3(in_BH.transform.localPosition.x,in_BH.transform.localPosition.y, 0);
        Vector3 v3_q,v3_tem;
        v3_tem = new Vector3();
        Hex_data hex_data_this = new Hex_data();
        float v3_magn = float.MaxValue;
        for(int i = 0;i< Hex_Datas_Stage.Count;i++)
        {
            //数值
            v3_q = v3_this - Hex_Datas_Stage[i].Hex_Element_this.transform.localPosition;
            if(v3_q.magnitude < v3_magn)
            {
                v3_magn = v3_q.magnitude;
                hex_data_this = Hex_Datas_Stage[i];
                v3_tem = Hex_Datas_Stage[i].Hex_Element_this.transform.localPosition;
            }
           
        }

        // A cell holds one bomb at a time: an older bomb there is destroyed and returned to
        // Ca_Bombs_count before the new one is linked both ways.
        if(hex_data_this.Boom_Behv_this == null)
        {
            hex_data_this.Boom_Behv_this = in_BH;
            in_BH.Hex_Data_to_this = hex_data_this;
        }
        else
        {
            Destroy(hex_data_this.Boom_Behv_this.gameObject);
            Ca_Bombs_count += 1;
            hex_data_this.Boom_Behv_this = in_BH;
            in_BH.Hex_Data_to_this = hex_data_this;

        }

        return v3_tem;

    }
    public void _game_reinitialize()
    {
        // Rebuilds the board in the same order as Start, after destroying the old cells so the
        // lists don't grow. Timing, music and view options are left as they are.
        _destroy_all_hex();
        _game_initialize();
        _hex_state_set();
        _set_hex_index_and_pos();
        _set_mine_round_count();
        _set_rect_size();
        _good_start();
        GB_all_mask.SetActive(false);
        Mine_count_to_add = 0;
        
    }

    void _test_circle()
    {
        
        // Bound to G: hides the current ring, moves index_circle to the next ring, wrapping after
        // the centre, and shows that ring, so repeated presses step inward from the outer ring.
        for(int i =0;i < Hex_circle_groups[index_circle].Count;i++)
        {
            Hex_circle_groups[index_circle][i].Hex_Element_this.gameObject.SetActive(false);
        }
        index_circle ++;
        if(index_circle > Hex_circle_groups.Count - 1)
        {
            index_circle = 0;
        }
        for(int i =0;i < Hex_circle_groups[index_circle].Count;i++)
        {
            Hex_circle_groups[index_circle][i].Hex_Element_this.gameObject.SetActive(true);
        }
    }
    public void _switch_BGM()
    {
        // Plays or stops the background music to match the stored music option.
        if (Game_manager.Use_Music_this ==Use_music.YES)
        {
            AudioSource_BGM.Play();
        }
        else
        {
            AudioSource_BGM.Stop();
        }
    }
    void Start()
    {
        // Lets the number/item switch redraw uncovered cells. The setup below must keep its order,
        // since each step reads what the step before it wrote.
        My_Switch_num_to_info.Act_click_return += _reset_uncover_sprite;
        // Cleared so _game_over can record this round.
        Game_manager.game_over = false;

        _switch_BGM();
        _game_initialize();
        _hex_state_set();
        _set_hex_index_and_pos();
        _set_mine_round_count();
        _set_rect_size();
        _good_start();
        _option_apply();
        GB_all_mask.SetActive(false);
        Mine_count_to_add = 0;
        start_time = Time.time;
        is_timing = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.P))
        {
           
            // Debug-style key that opens every cell at once.
            _uncover_all();
        }
        _time_output();
        game_round_data.text = "关卡：" + Game_round;
        game_level_data.text = "等级：" + Game_level;
        bombs_data.text = "炸弹：" + Ca_Bombs_count;
        dismantle_data.text = "拆除：" + Ca_Dismantle_count;
        chocolate_data.text = "巧克力：" + Ca_Chocolate_count;
        // Applies the pan set by _click_control_game_view_h or _v, once per frame.
        _game_view_move(v3_offset);
        if (Input.GetKeyDown(KeyCode.G))
        {
            _test_circle();
        }
        // Escape always opens the menu rather than toggling it, and sets menu_is_on so the next
        // _get_menu call closes it.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            menu_is_on = true;
            Ani_this.SetBool("menu_on", true);
        }


    }
    private void FixedUpdate()
    {
        // Easing runs on fixed steps, so its speed per second does not depend on frame rate.
        _handle_rate_caculate();
    }
}
