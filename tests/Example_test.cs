/*
 * Gives each scenario test a fresh temporary data directory, cleared records, fixed board settings
 * and default options, then starts the example through Example_game with a seeded random generator
 * and drives it with text commands whose outputs are joined together. Dispose resets the engine
 * and deletes the directory. Because the engine and Game_manager state is static, parallel test
 * runs are turned off for the whole assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// 每个测试：固定随机种子、自己的临时数据目录，从示例的启动画面开始，像玩家一样输入命令
/// </summary>
public abstract class Example_test : IDisposable
{
    protected Play_stage_control stage;
    /// <summary>
    /// A new GUID for each instance keeps the directories of successive tests apart.
    /// </summary>
    protected readonly string data_path = Path.Combine(Path.GetTempPath(), "hex_test_" + Guid.NewGuid().ToString("N"));

    protected Example_test()
    {
        Application.persistentDataPath = data_path;
        Engine.Exceptions = 0;
        Game_manager._clear_all_record();
        Game_manager.Hex_group_count = 5;
        Game_manager.Mine_count = 10;
        Game_manager.ani_time = 0.05f;
        _default_options();
    }

    //八项设置回到默认值
    protected static void _default_options()
    {
        Game_manager.View_Control_Mode_this = View_control_mode.Slide_screen;
        Game_manager.UI_Style_this = Texture_style.brief_light;
        Game_manager.Use_Ani_this = Use_ani.YES;
        Game_manager.Use_Sound_this = Use_sound.YES;
        Game_manager.Use_Music_this = Use_music.YES;
        Game_manager.New_Player_this = New_player.YES;
        Game_manager.Game_Language_this = Game_language.Chinese;
        Game_manager.Show_Thanks_List_this = Show_thanks_list.Yes;
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(data_path)) Directory.Delete(data_path, true);
    }

    //启动示例并进入主场景
    protected Play_stage_control _start(Game_mode mode, int seed = 1)
    {
        UnityEngine.Random.InitState(seed);
        Example_game._start(mode);
        // Waits 1.5 s of play so the start screen gives way to the main scene before the stage is
        // looked up.
        _run("wait 1.5");
        stage = GameObject.Find("Play_stage_control").GetComponent<Play_stage_control>();
        return stage;
    }

    protected int _find(Func<Hex_data, bool> match)
    {
        return stage.Hex_Datas_Stage.FindIndex(hex => match(hex));
    }
    protected Hex_data _hex(int index)
    {
        return stage.Hex_Datas_Stage[index];
    }
    protected static string _sprite(Hex_data hex)
    {
        return hex.Hex_Element_this.GetComponent<Image>().sprite.name.Replace("texture2d_group/", "");
    }
    //棋盘上与它相距一个 hex_distance 的格子
    protected List<Hex_data> _beside(Hex_data hex)
    {
        Vector3 here = hex.Hex_Element_this.transform.position;
        // A hex counts as beside when its distance differs from hex_distance by less than 1 unit,
        // so the hex itself, at distance 0, is left out unless hex_distance is below 1.
        return stage.Hex_Datas_Stage.FindAll(other => Math.Abs((other.Hex_Element_this.transform.position - here).magnitude - stage.hex_distance) < 1);
    }
    protected static bool _covered(Hex_data hex)
    {
        return hex.Hex_cover_this != Hex_cover.uncovered;
    }
    //新模式：点开格子的菜单，选一项
    protected void _menu(int index, string item)
    {
        _run("tap " + index, "send Hex_menu " + item, "wait 0.3");
    }

    protected string _run(params string[] lines)
    {
        // Each command's output is joined with no separator, so callers split on newlines
        // themselves.
        return string.Concat(lines.Select(Example_game._command));
    }
}
