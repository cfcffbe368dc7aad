using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// 每个测试：固定随机种子、自己的临时数据目录，从示例的启动画面开始，像玩家一样输入命令
/// </summary>
public abstract class Example_test : IDisposable
{
    protected readonly string data_path = Path.Combine(Path.GetTempPath(), "hex_test_" + Guid.NewGuid().ToString("N"));

    protected Example_test()
    {
        Application.persistentDataPath = data_path;
        Engine.Exceptions = 0;
        Game_manager.Records.Clear();
        Game_manager.Best_record_cha = new Record(new DateTime(), Game_mode.Challenge, Game_result.end, 0, 0);
        Game_manager.Best_record_new = new Record(new DateTime(), Game_mode.New_play, Game_result.end, 0, 0);
        Game_manager.Hex_group_count = 5;
        Game_manager.Mine_count = 10;
        Game_manager.View_Control_Mode_this = View_control_mode.Slide_screen;
        Game_manager.UI_Style_this = Texture_style.brief_light;
        Game_manager.Use_Ani_this = Use_ani.YES;
        Game_manager.Use_Music_this = Use_music.YES;
        Game_manager.New_Player_this = New_player.YES;
        Game_manager.Game_Language_this = Game_language.Chinese;
        Game_manager.ani_time = 0.05f;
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
        _run("wait 1.5");
        return GameObject.Find("Play_stage_control").GetComponent<Play_stage_control>();
    }

    protected string _run(params string[] lines)
    {
        return string.Concat(lines.Select(Example_game._command));
    }
}
