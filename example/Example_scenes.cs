/*
 * Builds the Splash and Main scenes in code. _register maps each scene name to a builder in
 * Engine.Scenes, and the engine runs that builder when a LoadScene takes effect at the end of a
 * frame. Each builder creates objects with _go, adds the game's components and fills their fields
 * and cross-references the way an inspector would. The engine sets its loading flag while a
 * builder runs, which makes Wake return at once, and only afterwards awakes the new root objects.
 * As a result every field is filled before any Awake or Start. _build_main also refills Panels and
 * Layouts, the objects the show command reports.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 替 Unity 载入场景：照场景文件的样子，用游戏真实的类搭建物体、组件、检视面板的值、预制体与按钮的连线
/// </summary>
public static class Example_scenes
{
    //show 要列出的面板与布局物体
    public static List<GameObject> Panels = new List<GameObject>();
    public static List<GameObject> Layouts = new List<GameObject>();

    /// <summary>
    /// Entries are overwritten, so calling this again is harmless. A name missing here makes the
    /// engine log that the scene couldn't be loaded and keep the current one.
    /// </summary>
    public static void _register()
    {
        Engine.Scenes["Splash"] = _build_splash;
        Engine.Scenes["Main"] = _build_main;
    }

    /// <summary>
    /// SetParent with false keeps the new object's local values, so it sits at its parent's origin.
    /// Passing active as false creates it inactive, and the wake after loading then skips it and
    /// all its children.
    /// </summary>
    static GameObject _go(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }
    static Text _text(string name, Transform parent)
    {
        return _go(name, parent).AddComponent<Text>();
    }
    /// <summary>
    /// Only sizeDelta is set, on the RectTransform that GetComponent returns. For example,
    /// _rect(hud, 1080, 200) makes HUD 1080 by 200 and hands the transform back for layout fields.
    /// </summary>
    static RectTransform _rect(GameObject go, float width, float height)
    {
        var rect = go.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    //启动画面
    static void _build_splash()
    {
        var manager_go = _go("Game_manager", null);
        var manager = manager_go.AddComponent<Game_manager>();
        manager.file_root_dictionary = "/Hex_data";
        // Four fonts, in the order of the Game_language values: Chinese, English, Japanese,
        // Russian.
        manager.fonts_this = new[] { new Font { name = "Font_Chinese" }, new Font { name = "Font_English" }, new Font { name = "Font_Japanese" }, new Font { name = "Font_Russian" } };

        var camera = _go("Main Camera", null);
        var dont_destory = camera.AddComponent<Dont_destory>();
        dont_destory.gameObjects_dont_destory = new[] { manager_go };
        dont_destory.jump_delay = 1f;
        camera.AddComponent<AppStatusBar>().statusBar = false;

        var animator = _go("Splash_animator", null).AddComponent<Animator>();
        // With the engine's Animator, Start_ani_control gets OnStateEnter on the animator's first
        // Update. It gets OnStateExit on the first Update at least state_length, here 1 s, later.
        animator.state_behaviours = new StateMachineBehaviour[] { new Start_ani_control() };
        animator.state_length = 1f;

        var canvas_o = _go("Canvas_o", null);
        _text("Text_old", canvas_o.transform);
        _text("Text_new", canvas_o.transform);
        canvas_o.AddComponent<HideAndroidButtons>();

        var test_a = _go("testA", null).AddComponent<testA>();
        _go("testB", null).AddComponent<testB>().other = test_a;
    }

    //主场景：游戏台与其周边
    static void _build_main()
    {
        // Cleared first so that a rebuilt Main lists only its own objects, not those destroyed
        // with the previous scene.
        Panels.Clear();
        Layouts.Clear();
        var canvas = _go("Canvas", null);
        RectTransform canvas_rect = _rect(canvas, 1080, 1920);

        //棋盘：ScrollRect 与其 content
        var scroll = _go("Scroll_view", canvas.transform);
        var scroll_rect = scroll.AddComponent<ScrollRect>();
        var content = _go("Content", scroll.transform);
        // Content is shared: it is the ScrollRect's content, the stage's Hex_can and Content_rect,
        // the parent of Hex_menu and the bomb display's creat_can.
        scroll_rect.content = content.GetComponent<RectTransform>();

        //Hex 预制体与其复制体预制体
        var copy_prefab = Engine.Prefab("Hex_copy");
        copy_prefab.AddComponent<Image>();
        copy_prefab.AddComponent<Hex_copy_behv>();
        var hex_prefab = Engine.Prefab("Hex");
        hex_prefab.AddComponent<Image>();
        hex_prefab.AddComponent<Hex_element>().Hex_image_copy = copy_prefab;
        hex_prefab.AddComponent<Alpha_click_set>();

        var stage = _go("Play_stage_control", canvas.transform).AddComponent<Play_stage_control>();
        stage.Hex_can = content.transform;
        stage.Hex_prb = hex_prefab;
        stage.hex_distance = 100;
        stage.ScrollRect_this = scroll_rect;
        stage.Scroll_rect = _rect(scroll, 1080, 1400);
        stage.Content_rect = content.GetComponent<RectTransform>();

        var hud = _go("HUD", canvas.transform);
        var hud_left = _go("HUD_left", hud.transform);
        var hud_right = _go("HUD_right", hud.transform);
        stage.time_output = _text("time_output", hud_left.transform);
        stage.time_output_X = _text("time_output_X", hud_left.transform);
        // score_output sits one level deeper, under Score_panel, so show prints it as
        // Score_panel/score_output. The other labels print under HUD_left/ or HUD_right/.
        stage.score_output = _text("score_output", _go("Score_panel", hud_left.transform).transform);
        stage.mine_data = _text("mine_data", hud_right.transform);
        stage.bombs_data = _text("bombs_data", hud_right.transform);
        stage.dismantle_data = _text("dismantle_data", hud_right.transform);
        stage.chocolate_data = _text("chocolate_data", hud_right.transform);
        stage.game_round_data = _text("game_round_data", hud_right.transform);
        stage.game_level_data = _text("game_level_data", hud_right.transform);
        var hud_split = hud.AddComponent<WH_set_by_parent>();
        hud_split.aim_rect = _rect(hud, 1080, 200);
        hud_split.rect_elements = new[] { hud_left.GetComponent<RectTransform>(), hud_right.GetComponent<RectTransform>() };
        // scale_percent pairs with rect_elements by index: 0.4 goes with HUD_left and 0.6 with
        // HUD_right.
        hud_split.scale_percent = new[] { 0.4f, 0.6f };

        stage.GB_set = _go("Set", canvas.transform);
        stage.GB_switch = _go("Switch", canvas.transform);
        stage.My_Switch_num_to_info = _go("Switch_num", stage.GB_switch.transform).AddComponent<My_switch>();
        stage.GB_rocker = _go("Rocker", canvas.transform);
        stage.GB_all_mask = _go("All_mask", canvas.transform);
        stage.Ani_this = _go("Stage_animator", canvas.transform).AddComponent<Animator>();
        stage.Ani_this_sub = _go("Result_animator", canvas.transform).AddComponent<Animator>();
        stage.AudioSource_BGM = _go("BGM", canvas.transform).AddComponent<AudioSource>();
        stage.AudioSource_BGM.clip = new AudioClip { name = "BGM" };

        //Hex 菜单，与棋盘同在 content 中
        var menu_go = _go("Hex_menu", content.transform);
        // The Image starts disabled, which show reads as the menu being closed; the four items
        // below start inactive.
        menu_go.AddComponent<Image>().enabled = false;
        var hex_menu = menu_go.AddComponent<Hex_menu>();
        stage.Hex_Menu_this = hex_menu;
        hex_menu.Play_stage_control_this = stage;
        hex_menu.Items_can = _go("Items_can", menu_go.transform).transform;
        hex_menu.items_distance = 120;
        // The item IDs are spelled like the Hex_order values uncover, mark, dismantle and use.
        hex_menu.str_Gb_Pairs_this = new[]
        {
            new str_gb_pair { item_ID = "uncover", item_GB = _go("Item_uncover", hex_menu.Items_can, false) },
            new str_gb_pair { item_ID = "mark", item_GB = _go("Item_mark", hex_menu.Items_can, false) },
            new str_gb_pair { item_ID = "dismantle", item_GB = _go("Item_dismantle", hex_menu.Items_can, false) },
            new str_gb_pair { item_ID = "use", item_GB = _go("Item_use", hex_menu.Items_can, false) },
        };
        Panels.Add(menu_go);
        // Each item is listed as a panel too, so show reports which items are active.
        foreach (str_gb_pair pair in hex_menu.str_Gb_Pairs_this) Panels.Add(pair.item_GB);

        //拆弹小游戏，用到时才激活
        var dismantle_go = _go("Dismantle_control", canvas.transform);
        var dismantle = dismantle_go.AddComponent<Dismantle_control>();
        dismantle.Limit_time_text = _text("Limit_time_text", dismantle_go.transform);
        // Three bars fill indices 0 to 2 of the array that Dismantle_control already holds. Each
        // bar has a 2000-high Can, empty Top and Bottom, a 200-high Mid and a 50-high Handle, so
        // show prints +-100 for Mid.
        for (int i = 0; i < 3; i++)
        {
            var bar = _go("Dismantle_element_" + i, dismantle_go.transform).AddComponent<Dismantle_element>();
            bar.Can = _rect(_go("Can", bar.transform), 100, 2000);
            bar.Top = _rect(_go("Top", bar.transform), 100, 0);
            bar.Mid = _rect(_go("Mid", bar.transform), 100, 200);
            bar.Bottom = _rect(_go("Bottom", bar.transform), 100, 0);
            bar.Handle = _rect(_go("Handle", bar.transform), 100, 50);
            dismantle.Dismantle_elements_this[i] = bar;
        }
        // Deactivated after its children are built, so the wake after loading skips it and its
        // bars; they stay unawoken while it is inactive.
        dismantle_go.SetActive(false);
        hex_menu.Dismantle_Control_this = dismantle;
        Panels.Add(dismantle_go);

        //炸弹：拖动按钮放下炸弹，炸弹放在棋盘的 content 中
        var bomb_prefab = Engine.Prefab("Bomb");
        bomb_prefab.AddComponent<Image>();
        bomb_prefab.AddComponent<Boom_behv>();
        var boom = _go("Boom_display", canvas.transform).AddComponent<Boom_display>();
        boom.prb_GB = bomb_prefab;
        boom.creat_can = content.transform;
        boom.senstive_value = 20;
        boom.Play_Stage_Control_this = stage;
        boom.Rect_Canvas = canvas_rect;
        // The bomb buttons start inactive; the intro also lists them in GBS_to_delay, and show
        // reports them among the panels.
        boom.Buttons_can = _go("Bomb_buttons", boom.transform, false);
        stage.Boom_Display_this = boom;

        //战绩面板
        var record_prefab = Engine.Prefab("Record_item");
        var record_item = record_prefab.AddComponent<Record_item>();
        record_item.Date = _text("Date", record_prefab.transform);
        record_item.Mode = _text("Mode", record_prefab.transform);
        record_item.Cost_time = _text("Cost_time", record_prefab.transform);
        record_item.Score = _text("Score", record_prefab.transform);
        record_item.Result = _text("Result", record_prefab.transform);
        record_item.Detils = _text("Detils", record_prefab.transform);
        var records = _go("Record_panel", canvas.transform).AddComponent<Record_items_manager>();
        records.Item_prb = record_prefab;
        var items_can = _go("Items_Can", records.transform);
        records.Items_Can = items_can.transform;
        var items_scale = items_can.AddComponent<Scale_adapt>();
        items_scale.aim_rect = _rect(items_can, 1000, 0);
        items_scale.single_rect = _rect(record_prefab, 1000, 100);
        items_scale.can = items_can.transform;
        items_scale.plex = 1;
        records.Dropdown_mode = _go("Dropdown_mode", records.transform).AddComponent<Dropdown>();
        // Both dropdowns rerun _get_items_to_display on any change and ignore the new value
        // itself.
        records.Dropdown_mode.onValueChanged = value => records._get_items_to_display();
        records.Dropdown_result = _go("Dropdown_result", records.transform).AddComponent<Dropdown>();
        records.Dropdown_result.onValueChanged = value => records._get_items_to_display();

        //玩法说明
        var intro = _go("Intro", canvas.transform).AddComponent<Play_stage_intro>();
        intro.GB_mask = _go("Intro_mask", intro.transform);
        intro.GB_skip = _go("Intro_skip", intro.transform);
        intro.GBS_intro = new[] { _go("Intro_page_0", intro.transform), _go("Intro_page_1", intro.transform, false), _go("Intro_page_2", intro.transform, false) };
        intro.GBS_to_delay = new[] { boom.Buttons_can };
        // None of these objects has an Image, so show counts each as open whenever it is active in
        // the hierarchy. Only the first intro page starts that way.
        Panels.AddRange(new[] { stage.GB_all_mask, stage.GB_rocker, stage.GB_switch, intro.GB_mask, intro.GB_skip, boom.Buttons_can });
        Panels.AddRange(intro.GBS_intro);

        //音乐
        var tune_prefab = Engine.Prefab("Tune");
        tune_prefab.AddComponent<AudioSource>();
        var piano = _go("System_piano", canvas.transform).AddComponent<System_piano>();
        piano.audioClips_for_piano = new[] { new AudioClip { name = "C4" }, new AudioClip { name = "E4" }, new AudioClip { name = "G4" } };
        piano.Tune_object = tune_prefab;
        piano.Clicker_audio = _go("Clicker", piano.transform).AddComponent<AudioSource>();
        piano.Tune_Tracks_start = new List<Tune_Track> { new Tune_Track { values = new[] { 0 } }, new Tune_Track { values = new[] { 1 } }, new Tune_Track { values = new[] { 2 } }, new Tune_Track { values = new[] { 0, 1, 2 } } };

        //界面小工具
        var tips = _go("Tips", canvas.transform).AddComponent<Tips_switch>();
        tips.GBs_for_switch = new[] { _go("Tip_0", tips.transform), _go("Tip_1", tips.transform), _go("Tip_2", tips.transform) };
        tips.switch_time = 2;
        tips.switch_distance = -1080;
        tips.is_horizontal_switch = true;
        var title = _text("Title", canvas.transform);
        title.gameObject.AddComponent<Language_switch>().strs_text = new[] { "六角扫雷", "Hex mines", "六角マインスイーパー", "Шестиугольный сапёр" };
        var background = _go("Background", canvas.transform);
        background.AddComponent<Image>();
        // Having a Texture_setter is what puts this object among show's image lines. Main_covered
        // also names a Hex_cover value.
        background.AddComponent<Texture_setter>().texture_standard_name = "Main_covered";
        var menu_shadow = _go("Menu_shadow", canvas.transform).AddComponent<Position_equal>();
        // Menu_shadow gets GB_set as its Aim_transform with is_localpos set, and GB_set is moved
        // to y -860. Show prints Menu_shadow's local position among the layouts.
        menu_shadow.Aim_transform = stage.GB_set.transform;
        menu_shadow.is_localpos = true;
        stage.GB_set.transform.localPosition = new Vector3(0, -860, 0);
        var loading_icon = _go("Loading_icon", canvas.transform).AddComponent<Self_rota>();
        loading_icon.rota_per_second = 90;
        var download = _go("_Test_", canvas.transform);
        download.AddComponent<_Test_>().Image_this = download.AddComponent<Image>();
        // Each active object here gets a layout line in show with its local position, size and z
        // rotation; show reads a RectTransform from every one of them.
        Layouts.AddRange(new[] { content, tips.gameObject, items_can, hud_left, hud_right, menu_shadow.gameObject, stage.GB_rocker, loading_icon.gameObject });
    }
}
