/*
 * Screen-level checks on the launch path and the Traditional and Challenge screens. They cover
 * loading saved files at start-up, parsing options, Android calls, the in-game menu and restart,
 * and panning the board. They also cover the records list with its sorts and filters, language,
 * texture style, audio, the intro pages, layout helpers, debug keys and the character state
 * machine. Most assertions read lines of the "show" dump, which lists text, layout, audio, scene
 * and open panels one per line.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Screen_tests : Example_test
{
    string _line(string starts)
    {
        // Returns the first dump line starting with the prefix. First throws when no line matches,
        // which fails the test.
        return _run("show").Split('\n').First(line => line.StartsWith(starts));
    }

    [Fact]
    public void Launch()
    {
        _start(Game_mode.Traditional);
        Game_manager.Game_Language_this = Game_language.English;
        // Saves an English option and one Challenge record, then clears the in-memory copies and
        // the sprite cache. The launch below must therefore load all of them back.
        Game_manager.Records.Add(new Record(DateTime.Now, Game_mode.Challenge, Game_result.end, 30, 4000));
        Game_manager._save_option();
        Game_manager._save_record();
        Game_manager.Game_Language_this = Game_language.Chinese;
        Game_manager.Records.Clear();
        Game_manager.Hex_Sprites.Clear();

        // Launches again through Example_game._start. After one frame, the splash animator's first
        // state behaviour must point at the Main Camera's Dont_destory.
        Example_game._start(Game_mode.Traditional);
        _run("wait 0.02");
        var intro = (Start_ani_control)GameObject.Find("Splash_animator").GetComponent<Animator>().state_behaviours[0];
        Assert.Equal(GameObject.Find("Main Camera").GetComponent<Dont_destory>(), intro.Dont_Destory_this);
        Assert.Equal(Game_language.English, Game_manager.Game_Language_this);
        Assert.Equal(4000, Assert.Single(Game_manager.Records).score);
        // The loaded record is also picked as the best Challenge record, and the sprite cache is
        // refilled to 27 entries.
        Assert.Equal(4000, Game_manager.Best_record_cha.score);
        Assert.Equal(27, Game_manager.Hex_Sprites.Count);
        _run("wait 1");
        // After a second the Main scene is loaded, and only the first 10 characters of the scene
        // line are compared. Game_manager outlives the change and Main Camera does not.
        Assert.Equal("scene Main", _line("scene").Substring(0, 10));
        Assert.Equal("Main", Game_manager.last_scene_name);
        Assert.NotNull(GameObject.Find("Game_manager"));
        Assert.Null(GameObject.Find("Main Camera"));
    }

    [Fact]
    public void An_options_file_missing_a_key_changes_only_the_keys_it_has()
    {
        _start(Game_mode.Traditional);
        // The file holds only game_language with value 2, which reads as Japanese. The view mode
        // and music keep their defaults, Slide_screen and YES.
        File.WriteAllText(data_path + "/Hex_data/Data.dat", "{\"game_language\":2}");
        Game_manager._read_option();
        Assert.Equal((Game_language.Japanese, View_control_mode.Slide_screen, Use_music.YES), (Game_manager.Game_Language_this, Game_manager.View_Control_Mode_this, Game_manager.Use_Music_this));
    }

    [Fact]
    public void Android_helpers()
    {
        // AndroidJavaObject records each call as text, and clearing it first keeps only the calls
        // made by this launch.
        AndroidJavaObject.calls.Clear();
        Example_game._start(Game_mode.Traditional);
        _run("wait 0.1");
        // After 0.1 s the status bar is dimmed and visible and the decor view call has been made.
        // Two on-screen texts echo the new and old forms of that call.
        Assert.Equal("status bar: dimmed True, Visible", _line("status bar"));
        Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.getWindow().getDecorView().setSystemUiVisibility(4102)", AndroidJavaObject.calls);
        Assert.Contains("decorView.Call(setSystemUiVisibility", _line("text Canvas_o/Text_new"));
        Assert.Contains("getDecorView", _line("text Canvas_o/Text_old"));
    }

    [Fact]
    public void In_game_menu()
    {
        _start(Game_mode.Challenge);
        // Escape opens the menu and _get_menu toggles it shut. _go_set true opens the options, and
        // _go_set false closes them and applies the settings changed in between.
        _run("key Escape");
        Assert.Equal(true, stage.Ani_this.parameters["menu_on"]);
        _run("send Play_stage_control _get_menu");
        Assert.Equal(false, stage.Ani_this.parameters["menu_on"]);
        _run("send Play_stage_control _go_set true");
        Assert.Equal(true, stage.Ani_this.parameters["option_on"]);
        _run("send Game_manager View_Control_Mode_this Handle_right_mid", "send Game_manager Use_Ani_this NO", "send Play_stage_control _go_set false");
        // With Handle_right_mid the rocker sits at x 320, and with animations off ani_time is 0.
        Assert.Equal("layout Rocker at (320, 0, 0) size (0, 0) turned 0", _line("layout Rocker"));
        Assert.Equal(0, Game_manager.ani_time);

        // A requested group count of 8 comes back as 5 with 3 mines, and five rings give 1 + 6 +
        // 12 + 18 + 24 = 61 hexes. The restart builds a new Play_stage_control at level 1, round
        // 1, and _go_back replaces it once more.
        _run("send Game_manager Hex_group_count 8", "send Play_stage_control _game_restart", "wait 0.5");
        Play_stage_control restarted = GameObject.Find("Play_stage_control").GetComponent<Play_stage_control>();
        Assert.NotSame(stage, restarted);
        Assert.Equal((5, 3, 61, 1, 1), (Game_manager.Hex_group_count, Game_manager.Mine_count, restarted.Hex_Datas_Stage.Count, restarted.Game_level, restarted.Game_round));
        _run("send Play_stage_control _go_back", "wait 0.1");
        Assert.NotSame(restarted, GameObject.Find("Play_stage_control").GetComponent<Play_stage_control>());
    }

    [Fact]
    public void Moving_the_board()
    {
        _start(Game_mode.Traditional);
        Assert.Equal(new Vector2(1400, 1400), stage.Content_rect.sizeDelta);
        _run("wait 1");
        Vector3 start = stage.Content_rect.localPosition;
        // Holding the horizontal control at 5 for 0.2 s moves the board 50 right. Holding the
        // vertical control at -5 for 0.1 s moves it 25 down. In both axes the shift is value ×
        // seconds × 50.
        _run("send Play_stage_control _click_control_game_view_h 5", "wait 0.2", "send Play_stage_control _click_control_game_view_h 0", "wait 0.2");
        Assert.Equal(start.x + 50, stage.Content_rect.localPosition.x, 2);
        _run("send Play_stage_control _click_control_game_view_v -5", "wait 0.1", "send Play_stage_control _click_control_game_view_v 0");
        Assert.Equal(start.y - 25, stage.Content_rect.localPosition.y, 2);

        start = stage.Content_rect.localPosition;
        // Dragging a hex from (500, 500) to (530, 420) moves the board by exactly (30, -80).
        _run("mouse 500 500", "send hex/3 _on_drag_begin", "mouse 530 420", "send hex/3 _on_drag");
        Assert.Equal(start + new Vector3(30, -80, 0), stage.Content_rect.localPosition);
    }

    [Fact]
    public void Records_screen()
    {
        _start(Game_mode.Traditional);
        // Three records go in: Challenge end with 4000 in 30 s, Traditional win with 0 in 20 s,
        // and New_play end with 900 in 10 s. They are saved and the stage restarted before the
        // list is read.
        Game_manager.Records.Add(new Record(new DateTime(2026, 1, 2), Game_mode.Challenge, Game_result.end, 30, 4000));
        Game_manager.Records.Add(new Record(new DateTime(2026, 1, 3), Game_mode.Traditional, Game_result.win, 20, 0));
        Game_manager.Records.Add(new Record(new DateTime(2026, 1, 1), Game_mode.New_play, Game_result.end, 10, 900));
        Game_manager._save_record();
        _run("send Play_stage_control _game_restart", "wait 0.1");
        Transform items = GameObject.Find("Items_Can").transform;
        // Lists each row's score text in display order.
        Func<string> order = () => string.Join(",", items.Cast<Transform>().Select(item => item.GetComponent<Record_item>().Score.text));
        Assert.Contains("text Record_item(Clone)/Date: 2026-01-02 00:00:00", _run("show"));
        Assert.Contains("text Record_item(Clone)/Mode: 挑战", _run("show"));
        Assert.Contains("text Record_item(Clone)/Result: 成功", _run("show"));

        _run("send Record_panel _sort_by_ID");
        // ID order gives 0,4000,900, which for this data is newest date first. Cost time sorts
        // ascending (10, 20, 30 s gives 900,0,4000) and score sorts descending.
        Assert.Equal("0,4000,900", order());
        _run("send Record_panel _sort_by_mode");
        Assert.Equal("0,4000,900", order());
        _run("send Record_panel _sort_by_cost_time");
        Assert.Equal("900,0,4000", order());
        _run("send Record_panel _sort_by_score");
        Assert.Equal("4000,900,0", order());
        _run("send Record_panel _sort_by_result");
        // For result order only the first place is checked: the win row comes first.
        Assert.StartsWith("0,", order());

        // Lists the scores of visible rows, sorted as strings so the check does not depend on row
        // order.
        Func<string> shown = () => string.Join(",", items.Cast<Transform>().Where(item => item.gameObject.activeSelf).Select(item => item.GetComponent<Record_item>().Score.text).OrderBy(score => score));
        _run("send Dropdown_mode value 2");
        // Mode value 2 leaves only the 4000 row. The list height is 100 per visible row, so one
        // row gives 100 and two rows give 200.
        Assert.Equal("4000", shown());
        Assert.Equal(new Vector2(1000, 100), items.GetComponent<RectTransform>().sizeDelta);
        _run("send Dropdown_result value 3");
        Assert.Equal("4000", shown());
        _run("send Dropdown_mode value 0");
        // Mode 0 shows every mode, so with result 3 the two end records remain. Result 2 leaves
        // only the win record, and result 0 shows all three.
        Assert.Equal("4000,900", shown());
        Assert.Equal(new Vector2(1000, 200), items.GetComponent<RectTransform>().sizeDelta);
        _run("send Dropdown_result value 2");
        Assert.Equal("0", shown());
        _run("send Dropdown_result value 0");
        Assert.Equal("0,4000,900", shown());

        // Deleting all empties the list and the in-memory records and removes the records file.
        _run("send Record_panel _delet_all", "wait 0.02");
        Assert.Empty(items.Cast<Transform>());
        Assert.Empty(Game_manager.Records);
        Assert.False(File.Exists(data_path + "/Hex_data/Game_Records.dat"));
    }

    [Fact]
    public void Language()
    {
        _start(Game_mode.Traditional);
        Assert.Equal("text Canvas/Title: 六角扫雷", _line("text Canvas/Title"));
        // Switching to English changes both the text and the font tag. With strs_text replaced by
        // two entries, Russian then shows the second one, "two".
        _run("send Game_manager Game_Language_this English", "send Game_manager _set_language");
        Assert.Equal("text Canvas/Title [Font_English]: Hex mines", _line("text Canvas/Title"));

        GameObject.Find("Title").GetComponent<Language_switch>().strs_text = new[] { "一", "two" };
        _run("send Game_manager Game_Language_this Russian", "send Game_manager _set_language");
        Assert.Equal("text Canvas/Title [Font_Russian]: two", _line("text Canvas/Title"));
    }

    [Fact]
    public void Texture_style()
    {
        _start(Game_mode.Traditional);
        Image background = GameObject.Find("Background").GetComponent<Image>();
        Assert.Equal("texture2d_group/brief_light/Main_covered", background.sprite.name);
        // Switching style needs both the cache reload and the group change. Afterwards the
        // background and every hex sprite come from brief_dark.
        _run("send Game_manager UI_Style_this brief_dark", "send Game_manager _load_textures_cache", "send Game_manager _change_textures_group");
        Assert.Equal("texture2d_group/brief_dark/Main_covered", background.sprite.name);
        Assert.All(stage.Hex_Datas_Stage, hex => Assert.StartsWith("brief_dark/", _sprite(hex)));
    }

    [Fact]
    public void Music()
    {
        _start(Game_mode.Traditional);
        Assert.True(stage.AudioSource_BGM.isPlaying);
        // Turning music off and calling _switch_BGM stops the background music.
        _run("send Game_manager Use_Music_this NO", "send Play_stage_control _switch_BGM");
        Assert.False(stage.AudioSource_BGM.isPlaying);

        _run("wait 2");
        // After two seconds each of the three piano tunes has played twice, and clicking play
        // sounds the clicker once.
        Assert.Contains("audio Tune_C4 playing, played 2", _run("show"));
        Assert.Contains("audio Tune_E4 playing, played 2", _run("show"));
        Assert.Contains("audio Tune_G4 playing, played 2", _run("show"));
        _run("send System_piano _click_play");
        Assert.Contains("audio Clicker playing, played 1", _run("show"));
    }

    [Fact]
    public void Intro()
    {
        _start(Game_mode.Traditional);
        // The intro opens on page 0 with its mask and skip button. Next moves to page 1, and skip
        // closes the intro, shows the bomb buttons and sets New_Player_this to NO.
        Assert.Equal("open: Intro_mask, Intro_skip, Intro_page_0", _line("open"));
        _run("send Intro _click_next_intro");
        Assert.Equal("open: Intro_mask, Intro_skip, Intro_page_1", _line("open"));
        _run("send Intro _click_skip");
        Assert.Equal("open: Bomb_buttons", _line("open"));
        Assert.Equal(New_player.NO, Game_manager.New_Player_this);
    }

    [Fact]
    public void UI_helpers()
    {
        _start(Game_mode.Traditional);
        // The loading icon turns by 90 degrees over one second.
        float turned = GameObject.Find("Loading_icon").transform.localEulerAngles.z;
        _run("wait 1");
        Assert.Equal(turned + 90, GameObject.Find("Loading_icon").transform.localEulerAngles.z, 1);
        // Tips has slid 1080 left by the first check and 2160 left two seconds later. Hex images
        // ignore hits where alpha is below 0.5.
        Assert.Equal("layout Tips at (-1080, 0, 0) size (0, 0) turned 0", _line("layout Tips"));
        Assert.Equal("layout Items_Can at (0, 0, 0) size (1000, 100) turned 0", _line("layout Items_Can"));
        Assert.Equal("layout HUD_left at (0, 0, 0) size (432, 200) turned 0", _line("layout HUD_left"));
        Assert.Equal("layout Menu_shadow at (0, -860, 0) size (0, 0) turned 0", _line("layout Menu_shadow"));
        Assert.Equal(0.5f, _hex(0).Hex_Element_this.GetComponent<Image>().alphaHitTestMinimumThreshold);
        _run("wait 2");
        Assert.Equal("layout Tips at (-2160, 0, 0) size (0, 0) turned 0", _line("layout Tips"));
    }

    [Fact]
    public void Image_download()
    {
        _start(Game_mode.Traditional);
        // A real one-second sleep lets work outside the simulated frames run before the next
        // frame. The test image must stay without a sprite, and nothing may throw.
        System.Threading.Thread.Sleep(1000);
        _run("wait 0.1");
        Assert.Null(GameObject.Find("_Test_").GetComponent<Image>().sprite);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void Debug_keys_and_test_pair()
    {
        // Standard error is redirected only during start-up so the debug lines printed then can be
        // counted, and it is restored even if start-up fails.
        var log = new StringWriter();
        TextWriter error = Console.Error;
        Console.SetError(log);
        try { _start(Game_mode.Traditional); }
        finally { Console.SetError(error); }
        //启动画面的每一帧
        Assert.Equal(51, log.ToString().Split('\n').Count(line => line == "testA.cs has done"));

        // Pressing G twice leaves only ring group 2 shown, and pressing P uncovers every hex.
        _run("key G", "key G");
        Assert.All(stage.Hex_circle_groups[2], hex => Assert.True(hex.Hex_Element_this.gameObject.activeSelf));
        Assert.All(stage.Hex_circle_groups[0].Concat(stage.Hex_circle_groups[1]), hex => Assert.False(hex.Hex_Element_this.gameObject.activeSelf));
        _run("key P", "wait 0.5");
        Assert.DoesNotContain(stage.Hex_Datas_Stage, _covered);
    }

    [Fact]
    public void Character_states()
    {
        // The states print to standard error, and the lines are compared in order. The list ends
        // with an empty string after the last newline.
        var machine = new StateMachine();
        var log = new StringWriter();
        TextWriter error = Console.Error;
        Console.SetError(log);
        try
        {
            var idle = new State_idle();
            // A second ChangeState to another State_idle adds no line, and the update then runs
            // idle with the first event's data.
            machine.ChangeState(idle, new State_event { data = "1" });
            machine.ChangeState(new State_idle(), new State_event { data = "2" });
            machine._Update();
            // Changing to run logs idle's exit with 4 and run's entry with 3, and PreviousState
            // keeps the first idle instance.
            machine.ChangeState(new State_run(), new State_event { data = "3" }, new State_event { data = "4" });
            Assert.Same(idle, machine.PreviousState);
            machine.ChangeState(new State_walk(), new State_event { data = "5" });
            // Once _Isstop is set, _Update only reports that the machine has stopped.
            machine._Isstop = true;
            machine._Update();
        }
        finally { Console.SetError(error); }
        Assert.Equal(new[] { "角色闲置-进入1", "角色闲置-执行1", "动画机进入闲置动画", "角色闲置-退出4", "角色奔跑-进入3", "角色奔跑-退出3", "角色行走-进入5", "状态机已经停止", "" }, log.ToString().Split(Environment.NewLine));
    }
}
