/*
 * Plays challenge-mode scenarios through text commands and checks the stage afterwards: using a
 * time hex and the entry to reach the next round, letting the clock run out to end the game with a
 * best record, and using the entry once the ring count and level are already high.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Challenge_tests : Example_test
{
    //揭开后单击，用掉道具格子
    void _uncover_and_use(int index)
    {
        _run("tap " + index, "tap " + index, "wait 0.3", "tap " + index, "wait 0.3");
    }

    [Fact]
    public void Challenge_game()
    {
        _start(Game_mode.Challenge, 2);
        Assert.StartsWith("text HUD_left/time_output: 59.", _run("show").Split('\n')[1]);
        int time_hex = _find(hex => hex.Hex_State_this == Hex_state_discover.Main_time);
        _uncover_and_use(time_hex);
        Assert.Equal(120, stage.limit_time);
        int entry = _find(hex => hex.Hex_State_this == Hex_state_discover.Main_entry);
        _run("tap " + entry, "tap " + entry, "wait 1");
        int score = stage.Ca_Score;

        _run("tap " + entry, "wait 0.26");
        // Entering grows the board from 5 rings to 6, sets level 2 and round 2, and adds 1000 to
        // the score read before the last tap.
        Assert.Equal((6, 2, 2, score + 1000), (Game_manager.Hex_group_count, stage.Game_level, stage.Game_round, stage.Ca_Score));
        Assert.Equal(91, stage.Hex_Datas_Stage.Count);
        // At level 2 the mine ratio is 0.1 + 0.015 × 2 = 0.13, and 91 × 0.13 = 11.83 truncates to
        // 11 mines.
        Assert.Equal((int)(91 * (0.1f + 0.015f * 2)), stage.Hex_Datas_Stage.Count(hex => hex.Hex_State_this == Hex_state_discover.Main_mine));
        //G 在本轮的六圈之间切换，第六次回到第一圈
        _run("key G", "key G", "key G", "key G", "key G", "key G");
        Assert.Equal(stage.Hex_circle_groups[0], stage.Hex_Datas_Stage.Where(hex => hex.Hex_Element_this.gameObject.activeSelf));
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void The_clock_running_out_ends_the_game_with_a_best_record()
    {
        _start(Game_mode.Challenge);
        // Score and limit are pushed in after one second, and one more second still leaves no
        // record.
        _run("wait 1", "send Play_stage_control Ca_Score 2500", "send Play_stage_control limit_time 3", "wait 1");
        Assert.Empty(Game_manager.Records);

        _run("wait 1");
        // The second line of the show output is the timer text, which reads 0.00 once time is up.
        Assert.Equal("text HUD_left/time_output: 0.00 s", _run("show").Split('\n')[1]);
        Assert.Equal((int)Game_result.end, stage.Ani_this_sub.parameters["game_result"]);
        Assert.Equal(true, stage.Ani_this_sub.parameters["is_new_record"]);
        Assert.Equal(2500, Game_manager.Best_record_cha.score);
        Assert.Equal(Game_result.end, Assert.Single(Game_manager.Records).Game_Result_record);
    }

    [Theory]
    [InlineData(Game_mode.Challenge, 10)]
    [InlineData(Game_mode.New_play, 15)]
    public void The_entry_stops_at_the_ring_and_level_caps(Game_mode mode, int rings)
    {
        _start(mode);
        _run("send Game_manager Hex_group_count " + rings, "send Play_stage_control Game_level 10");
        int entry = _find(hex => hex.Hex_State_this == Hex_state_discover.Main_entry);
        // Challenge uses the entry by uncovering it and tapping it; New_play goes through the hex
        // menu, uncovering first and then using it.
        if (mode == Game_mode.Challenge) _uncover_and_use(entry);
        else _menu(entry, "_uncover_current_hex");
        if (mode == Game_mode.New_play) _menu(entry, "_use_current_hex");

        // Ring count and level stay at the sent values while the round still advances to 2, and
        // the board keeps the hex count for those rings.
        Assert.Equal((rings, 10, 2), (Game_manager.Hex_group_count, stage.Game_level, stage.Game_round));
        Assert.Equal(Game_manager._hex_count(rings), stage.Hex_Datas_Stage.Count);
    }
}
