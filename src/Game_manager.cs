/*
 * Holds game-wide static state for a hexagonal-grid game: settings, score records, a sprite cache
 * and six direction vectors. When the scene starts, the Unity component creates the save folder
 * and copies the assigned fonts into a list. It then loads the settings from one LitJson file and
 * the records from another, picks the best score per mode, and caches sprites for the saved visual
 * style. The file methods all build their paths from one static folder path, which Start sets
 * first. Static events let other components react to font, language and texture changes, and
 * Hex_data is a plain serializable bag of fields.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class Game_manager : MonoBehaviour
{
        public Text Text_out;
        public string file_root_dictionary;
        static string file_path;
        public GameObject Hex_Prb;
        //雷的数量
        public static int Hex_group_count=5;
        public static int Mine_count=10;
        /// <summary>
        /// Each name is both the file name looked up under a style folder in Resources and the key
        /// in Hex_Sprites. A name whose texture is missing for the current style gets no entry, or
        /// keeps its earlier sprite.
        /// </summary>
        public static string [] Hex_Sprite_this ={
            "Main_num0",
            "Main_num1",
            "Main_num2",
            "Main_num3",
            "Main_num4",
            "Main_num5",
            "Main_num6",
            "Main_covered_marked",
            "Main_mine",
            "Main_mine_dismantled",
            "Main_entry",
            "Main_dismantle",
            "Main_bomb",
            "Main_bomb_do",
            "Main_bomb_d0",
            "Main_bomb_d60",
            "Main_bomb_d120",
            "Main_bomb_d180",
            "Main_bomb_d240",
            "Main_bomb_d300",
            "Main_bomb_8",
            "Main_choco",
            "Main_man",
            "Main_man_dead",
            "Main_time",
            "Main_covered_disable",
            "Main_covered",
            };

        //更换贴图时利用本字典
        //string是文件名:Sprite是图
        public static Dictionary<string, Sprite> Hex_Sprites = new Dictionary<string, Sprite>();

        public static bool game_over = false;
        public static float ani_time = 0.05f;

        /// <summary>
        /// Six unit vectors 60 degrees apart, going clockwise from straight up: 90, 30, -30, -90,
        /// -150 and 150 degrees. Because of the normalisation, (sqrt 3, 1) becomes (0.866, 0.5).
        /// </summary>
        public static Vector2 hex_v2_01 = new Vector2(0, 1).normalized;
        public static Vector2 hex_v2_02 = new Vector2(Mathf.Sqrt(3), 1).normalized;
        public static Vector2 hex_v2_03 = new Vector2(Mathf.Sqrt(3), -1).normalized;
        public static Vector2 hex_v2_04 = new Vector2(0, -1).normalized;
        public static Vector2 hex_v2_05 = new Vector2(-Mathf.Sqrt(3), -1).normalized;
        public static Vector2 hex_v2_06 = new Vector2(-Mathf.Sqrt(3), 1).normalized;

        //游戏模式
        public static Game_mode Game_Mode_this = Game_mode.Traditional;

        //游戏参数
        public static View_control_mode View_Control_Mode_this = View_control_mode.Slide_screen;
        public static Texture_style UI_Style_this = Texture_style.brief_light;
        public static Use_ani Use_Ani_this = Use_ani.YES;
        public static Use_sound Use_Sound_this = Use_sound.YES;
        public static Use_music Use_Music_this = Use_music.YES;
        public static New_player New_Player_this = New_player.YES;
        public static Game_language Game_Language_this = Game_language.Chinese;
        public static Show_thanks_list Show_Thanks_List_this = Show_thanks_list.Yes;
        /// <summary>
        /// Filled from fonts_this in Start and indexed by the numeric value of Game_Language_this,
        /// so the list order must follow the Game_language enum order.
        /// </summary>
        private static List<Font> fonts_this_s = new List<Font>();

        //游戏战绩统计表
        public static List<Record> Records = new List<Record>();
        //极限模式
        public static Record Best_record_cha = new Record(new DateTime(), Game_mode.Challenge, Game_result.end, 0, 0);
        //休闲模式
        public static Record Best_record_new = new Record(new DateTime(), Game_mode.New_play, Game_result.end, 0, 0);


        /// <summary>
        /// Counts the cells in a hexagon of in_count rings by adding 6*(n-1) cells for each outer
        /// ring. For example, 3 gives 12 + (6 + 1) = 19, and 5 gives 61. Any value of 1 or less
        /// returns a single cell.
        /// </summary>
        public static int _hex_count(int in_count)
        {
                if (in_count <= 1)
                {
                        return 1;
                }
                if (in_count > 1)
                {
                        return ((in_count - 1) * 6 + _hex_count(in_count - 1));
                }
                else
                {
                        return 1;
                }
        }

        /// <summary>
        /// Splits _Convert on '.' and takes the part at index _point. Values below 10 get a leading
        /// "0", so "3.7" with point 0 gives "03". Larger values keep their first two characters, so
        /// "125.1" gives "12". Any '-' becomes '0', and an index past the parts throws.
        /// </summary>
        private static string CalcTime(string _Convert, int _point)
        {
                string[] _Convert_s = _Convert.Split('.');
                if (Convert.ToInt32(_Convert_s[_point]) < 10)
                {
                        return ("0" + _Convert_s[_point]).Replace("-", "0");
                }
                return (_Convert_s[_point].Substring(0, 1) + _Convert_s[_point].Substring(1, 1)).Replace("-", "0");
        }


        /// <summary>
        /// Enum GetHashCode gives the underlying int value here, so each setting is saved as a
        /// number that _read_option casts straight back. The key names must match the ones
        /// _read_option looks up.
        /// </summary>
        public static void _save_option()
        {
                //测试保存文件
                string jsondata = JsonMapper.ToJson(new JsonData() { ["view_control_mode"] = View_Control_Mode_this.GetHashCode(), ["ui_style"] = UI_Style_this.GetHashCode(), ["use_ani"] = Use_Ani_this.GetHashCode(), ["use_sound"] = Use_Sound_this.GetHashCode(), ["use_music"] = Use_Music_this.GetHashCode(), ["new_player_intro"] = New_Player_this.GetHashCode(), ["game_language"] = Game_Language_this.GetHashCode(), ["show_thanks"] = Show_Thanks_List_this.GetHashCode() });
                //上面变量存储的/JSON数据，为一行字符串数据
                //用StreamWriter类写入该JSON数据到玩家的硬盘
                FileInfo FI = new System.IO.FileInfo(file_path + "/Data.dat");
                // CreateText creates the file or overwrites it, so each save replaces all earlier
                // settings instead of appending.
                StreamWriter SW = FI.CreateText();
                SW.WriteLine(jsondata);
                SW.Close();
                SW.Dispose();
        }

        /// <summary>
        /// If the file does not exist, every setting keeps its static default. Call this only after
        /// Start has set file_path.
        /// </summary>
        public static void _read_option()
        {
                if (File.Exists(file_path + "/Data.dat"))
                {
                        //第一步：读取玩家硬盘存档的数据文件
                        //存档的数据文件位置，我这里存储在硬盘路径下文件名为Data.dat
                        //创建文件读取流
                        FileInfo FI = new System.IO.FileInfo(file_path + "/Data.dat");
                        StreamReader SR = FI.OpenText();
                        //把刚才读取的文件流存储到字符串string中才能方便调用处理
                        string _datainf = SR.ReadToEnd();
                        SR.Close();

                        //第二步：利用JSON类，解析JSON类型的数据
                        JsonData jsondata = JsonMapper.ToObject(_datainf);

                        //第三步：把解析的JSON数据赋值给变量
                        int _int_enum = 0;
                        //把JSON数据解析为变量的代码
                        try
                        {
                                // Each key has its own try block, so an exception on one key
                                // leaves only that setting unchanged while the rest still load. If
                                // TryParse fails, _int_enum becomes 0, and the setting is set to
                                // the enum member with value 0.
                                int.TryParse(jsondata["view_control_mode"].ToString(), out _int_enum);
                                View_Control_Mode_this = (View_control_mode)(_int_enum);
                        }
                        catch { }

                        try
                        {
                                int.TryParse(jsondata["ui_style"].ToString(), out _int_enum);
                                UI_Style_this = (Texture_style)(_int_enum);
                        }
                        catch { }

                        try
                        {
                                int.TryParse(jsondata["use_ani"].ToString(), out _int_enum);
                                Use_Ani_this = (Use_ani)(_int_enum);
                        }
                        catch { }

                        try
                        {
                                int.TryParse(jsondata["use_sound"].ToString(), out _int_enum);
                                Use_Sound_this = (Use_sound)(_int_enum);
                        }
                        catch { }

                        try
                        {
                                int.TryParse(jsondata["use_music"].ToString(), out _int_enum);
                                Use_Music_this = (Use_music)(_int_enum);
                        }
                        catch { }

                        try
                        {
                                int.TryParse(jsondata["new_player_intro"].ToString(), out _int_enum);
                                New_Player_this = (New_player)(_int_enum);
                        }
                        catch { }

                        try
                        {
                                int.TryParse(jsondata["game_language"].ToString(), out _int_enum);
                                Game_Language_this = (Game_language)(_int_enum);
                        }
                        catch { }

                        try
                        {
                                int.TryParse(jsondata["show_thanks"].ToString(), out _int_enum);
                                Show_Thanks_List_this = (Show_thanks_list)_int_enum;
                        }
                        catch { }

                }

        }

        /// <summary>
        /// Writes one flat JSON object: record_count plus keys record_0 to record_{n-1}, each
        /// holding mode, result, date, cost_time and score. Two records give record_count = 2,
        /// record_0 and record_1.
        /// </summary>
        public static void _save_record()
        {
                //战绩数量
                JsonData _js_ds = new JsonData();
                _js_ds["record_count"] = Records.Count;
                for (int _id = 0; _id < Records.Count; _id++)
                {
                        _js_ds["record_" + _id] = new JsonData();
                        _js_ds["record_" + _id]["mode"] = Records[_id].Game_Mode_record.GetHashCode();
                        _js_ds["record_" + _id]["result"] = Records[_id].Game_Result_record.GetHashCode();
                        // This exact pattern is what _string_to_datetime parses when the records
                        // are read back.
                        _js_ds["record_" + _id]["date"] = Records[_id].date.ToString("yyyy-MM-dd HH:mm:ss");

                        _js_ds["record_" + _id]["cost_time"] = Records[_id].cost_time;
                        _js_ds["record_" + _id]["score"] = Records[_id].score;
                }
                //测试保存文件
                string jsondata = JsonMapper.ToJson(_js_ds);
                //上面变量存储的/JSON数据，为一行字符串数据
                //用StreamWriter类写入该JSON数据到玩家的硬盘
                FileInfo FI = new System.IO.FileInfo(file_path + "/Game_Records.dat");
                StreamWriter SW = FI.CreateText();
                SW.WriteLine(jsondata);
                SW.Close();
                SW.Dispose();
        }

        /// <summary>
        /// Adds the records to Records and keeps any entries already there. Start calls this once,
        /// on the empty list, before _set_best_record.
        /// </summary>
        public static void _read_record()
        {
                if (File.Exists(file_path + "/Game_Records.dat"))
                {
                        //第一步：读取玩家硬盘存档的数据文件
                        //存档的数据文件位置，我这里存储在硬盘路径下文件名为Game_Records.dat
                        //创建文件读取流
                        FileInfo FI = new System.IO.FileInfo(file_path + "/Game_Records.dat");
                        StreamReader SR = FI.OpenText();
                        //把刚才读取的文件流存储到字符串string中才能方便调用处理
                        string _datainf = SR.ReadToEnd();
                        SR.Close();

                        //第二步：利用JSON类，解析JSON类型的数据
                        JsonData jsondata = JsonMapper.ToObject(_datainf);

                        //第三步：把解析的JSON数据赋值给变量
                        int _record_count = 0;
                        // record_count sets how many record_N keys are read, so any keys past it
                        // are ignored. A count that fails to parse becomes 0, and no records are
                        // loaded.
                        int.TryParse(jsondata["record_count"].ToString(), out _record_count);
                        //把JSON数据解析为变量的代码

                        for (int _id = 0; _id < _record_count; _id++)
                        {
                                //读取参数
                                int _int_mode = 0;
                                int.TryParse(jsondata["record_" + _id]["mode"].ToString(), out _int_mode);
                                int _int_result = 0;
                                int.TryParse(jsondata["record_" + _id]["result"].ToString(), out _int_result);
                                string _str_date = jsondata["record_" + _id]["date"].ToString();
                                float _f_cost_time = 0;
                                float.TryParse(jsondata["record_" + _id]["cost_time"].ToString(), out _f_cost_time);
                                int _i_score = 0;
                                int.TryParse(jsondata["record_" + _id]["score"].ToString(), out _i_score);

                                //添加到记录栏里
                                Records.Add(new Record(_string_to_datetime(_str_date), (Game_mode)_int_mode, (Game_result)_int_result, _f_cost_time, _i_score));
                        }
                }
        }
        //在读取战绩时设置最佳战绩
        void _set_best_record()
        {
                // Only Challenge and New_play records are compared. Because the test is strictly
                // greater, the earliest of several equal top scores stays the best.
                for (int _r = 0; _r < Records.Count; _r++)
                {
                        if (Records[_r].Game_Mode_record == Game_mode.Challenge && Records[_r].score > Best_record_cha.score)
                        {
                                Best_record_cha = Records[_r];
                        }

                        if (Records[_r].Game_Mode_record == Game_mode.New_play && Records[_r].score > Best_record_new.score)
                        {
                                Best_record_new = Records[_r];
                        }
                }
        }
        /// <summary>
        /// Resets the bests to the same placeholders the field initialisers use, then deletes the
        /// file so the next read finds nothing. The settings file is left as it is.
        /// </summary>
        public static void _clear_all_record()
        {
                Records.Clear();
                Best_record_cha = new Record(new DateTime(), Game_mode.Challenge, Game_result.end, 0, 0);
                Best_record_new = new Record(new DateTime(), Game_mode.New_play, Game_result.end, 0, 0);
                if (File.Exists(file_path + "/Game_Records.dat"))
                {
                        File.Delete(file_path + "/Game_Records.dat");
                }
        }

        public static event Action ACT_language_changed;
        public static event Action<Font> ACT_font_changed;
        public static event Action ACT_texture_changed;
        /// <summary>
        /// Picks the font whose index equals the language's enum value, and raises the font event
        /// before the language event. Listeners on the language event therefore see the new font
        /// already applied.
        /// </summary>
        public static void _set_language()
        {
                //字体随语言同时设置
                ACT_font_changed(fonts_this_s[Game_Language_this.GetHashCode()]);
                ACT_language_changed();
        }

        //字符串[]转YMD_hms
        public static DateTime _string_to_datetime(string _instr)
        {
                DateTime dt;
                // ShortDatePattern is set to the same pattern _save_record writes, and
                // Convert.ToDateTime parses the text with these format settings.
                System.Globalization.DateTimeFormatInfo dtFormat = new System.Globalization.DateTimeFormatInfo();
                dtFormat.ShortDatePattern = "yyyy-MM-dd HH:mm:ss";
                dt = Convert.ToDateTime(_instr, dtFormat);
                return dt;
        }

        //布局缓存测试
        public static void _load_textures_cache()
        {
                // Each sprite covers its whole texture and is centred on its pivot. Existing keys
                // are overwritten, so calling this again after UI_Style_this changes swaps in the
                // new style's sprites. For example, style brief_light and name Main_mine load
                // "texture2d_group/brief_light/Main_mine".
                for (int i = 0; i < Hex_Sprite_this.Length; i++)
                {
                        Texture2D _t2d = _get_texture2d_by_name(UI_Style_this.ToString() + "/" + Hex_Sprite_this[i]);
                        if (_t2d != null)
                        {
                                if (Hex_Sprites.ContainsKey(Hex_Sprite_this[i]))
                                {
                                        Hex_Sprites[Hex_Sprite_this[i]] = Sprite.Create(_t2d, new Rect(0, 0, _t2d.width, _t2d.height), new Vector2(0.5f, 0.5f));
                                }
                                else
                                {
                                        Hex_Sprites.Add(Hex_Sprite_this[i], Sprite.Create(_t2d, new Rect(0, 0, _t2d.width, _t2d.height), new Vector2(0.5f, 0.5f)));
                                }

                        }
                        Debug.Log("循环加载快捷引用Hex_Sprites：" + Hex_Sprite_this[i] + "   index：" + i);
                }
        }
        static void _load_textures_cache_default()
        {
                for (int i = 0; i < Hex_Sprite_this.Length; i++)
                {
                        // Same loop as _load_textures_cache, but the folder is always brief_light,
                        // whatever UI_Style_this is set to.
                        Texture2D _t2d = _get_texture2d_by_name("brief_light" + "/" + Hex_Sprite_this[i]);
                        if (_t2d != null)
                        {
                                if (Hex_Sprites.ContainsKey(Hex_Sprite_this[i]))
                                {
                                        Hex_Sprites[Hex_Sprite_this[i]] = Sprite.Create(_t2d, new Rect(0, 0, _t2d.width, _t2d.height), new Vector2(0.5f, 0.5f));
                                }
                                else
                                {
                                        Hex_Sprites.Add(Hex_Sprite_this[i], Sprite.Create(_t2d, new Rect(0, 0, _t2d.width, _t2d.height), new Vector2(0.5f, 0.5f)));
                                }
                        }
                        Debug.Log("循环加载快捷引用Hex_Sprites：" + Hex_Sprite_this[i] + "   index：" + i);
                }
        }

        public static Texture2D _get_texture2d_by_name(string in_name)
        {
                string _style = UI_Style_this.ToString();
                // Resources.Load returns null when no asset exists at the path, and the cache
                // loops skip that case.
                Texture2D _t2d = Resources.Load<Texture2D>("texture2d_group/" + in_name);
                Debug.Log("texture2d_group/" + _style + "/" + in_name);
                return _t2d;
        }

        public static void _change_textures_group()
        {
                // The null check makes this do nothing when no component has subscribed.
                if (ACT_texture_changed != null)
                {
                        ACT_texture_changed();
                }
        }

        public static AssetBundle AB_textures_to_change;
        static string AB_textures_path_record;


        /// <summary>
        /// Set in the Inspector, in Game_language enum order, because _set_language indexes the
        /// copied list by the language's numeric value.
        /// </summary>
        public Font[] fonts_this;


        // Use this for initialization
        void Start()
        {
                /// /<summary>
                /// 一、预处理
                /// </summary>
                //文件目录检查
                if (!Directory.Exists(Application.persistentDataPath + file_root_dictionary))
                {
                        //创建文件夹目录
                        Directory.CreateDirectory(Application.persistentDataPath + file_root_dictionary);
                }
                //数据文件目录
                file_path = Application.persistentDataPath + file_root_dictionary;

                //把字体加到泛型集合中
                for (int i = 0; i < fonts_this.Length; i++)
                {
                        // Appends to a static list, so the fonts are added again each time a
                        // Game_manager starts.
                        fonts_this_s.Add(fonts_this[i]);
                }


                //加载游戏选项和战绩
                _read_option();
                // The order matters. Options load first so that UI_Style_this holds the saved
                // style before _load_textures_cache runs, and records must be in the list before
                // _set_best_record scans them.
                _read_record();
                //设置最佳战绩
                _set_best_record();

                _load_textures_cache();
        }

        // Update is called once per frame
        void Update()
        {
        }
        public static string last_scene_name;

}

/// <summary>
/// Serializable lets Unity serialise these public fields and show them in the Inspector. The class
/// has no methods.
/// </summary>
[Serializable]
public class Hex_data
{
        /// /<summary>
        /// 对象自身属性
        /// </summary>
        public bool is_sellected;
        public Hex_cover Hex_cover_this;
        public Hex_state_discover Hex_State_this;
        public Mine_count_round Mine_Count_Round_this;
        public Hex_order[] mine_Orders_this;

        public int mine_count = 0;   //九宫格范围内雷的数量
        public Play_stage_control Play_stage_control_this;
        public Hex_element Hex_Element_this;
        public Boom_behv Boom_Behv_this;
        public int row_num;//行号
        public int row_ind;//行序号
        public bool is_dismantled;//是否被拆弹手拆除
        public bool is_enabled;
        /// <summary>
        /// Every new instance starts with an empty Hex_Round list and a six-slot round array of
        /// zeros. Nothing in this class fills them.
        /// </summary>
        public List<Hex_data> Hex_Round = new List<Hex_data>();
        public int[] round = new int[6];
}
