/*
 * Plays Traditional rounds by tapping. A single tap marks or unmarks a covered hex, and a quick
 * double tap uncovers it. Double-tapping an uncovered number opens its unmarked neighbours. The
 * tests check winning, losing on a mine with its spreading reveal, and the good start that opens a
 * zero. They also check moving a mine on the first tap with a full recount, and the records
 * written when a round ends.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class Traditional_tests : Example_test
{
    [Fact]
    public void Traditional_game()
    {
        _start(Game_mode.Traditional);
        // Keeps the clock line so a later change shows the timer started with the first tap.
        string clock = _run("show").Split('\n').First(line => line.StartsWith("text HUD_left/time_output:"));
        int hex = _find(one => _covered(one) && one.Hex_State_this == Hex_state_discover.nai);

        // One tap and a 0.3 s wait mark the hex, and a second single tap unmarks it. Two taps
        // together uncover it and show its neighbour count.
        _run("tap " + hex, "wait 0.3");
        Assert.Equal("brief_light/Main_covered_marked", _sprite(_hex(hex)));
        Assert.NotEqual(clock, _run("show").Split('\n').First(line => line.StartsWith("text HUD_left/time_output:")));
        _run("tap " + hex, "wait 0.3");
        Assert.Equal("brief_light/Main_covered", _sprite(_hex(hex)));
        _run("tap " + hex, "tap " + hex, "wait 0.5");
        Assert.False(_covered(_hex(hex)));
        Assert.Equal("brief_light/" + _hex(hex).Mine_Count_Round_this, _sprite(_hex(hex)));

        //揭开全部非雷格子即胜利
        for (int i = 0; i < stage.Hex_Datas_Stage.Count; i++)
        {
            // The covered check is repeated for each index because earlier reveals may already
            // have flooded later hexes.
            if (_covered(_hex(i)) && _hex(i).Hex_State_this != Hex_state_discover.Main_mine) _run("tap " + i, "tap " + i, "wait 0.3");
        }
        // Uncovering every safe hex triggers the win animation and passes win to the sub animator.
        // It also stores exactly one win record and writes the records file.
        Assert.Equal(true, stage.Ani_this.parameters["win_in"]);
        Assert.Equal((int)Game_result.win, stage.Ani_this_sub.parameters["game_result"]);
        Assert.Equal(Game_result.win, Assert.Single(Game_manager.Records).Game_Result_record);
        Assert.True(File.Exists(data_path + "/Hex_data/Game_Records.dat"));
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void A_mine_loses_with_a_spreading_reveal_and_a_saved_record()
    {
        _start(Game_mode.Traditional);
        int mine = _find(hex => hex.Hex_State_this == Hex_state_discover.Main_mine);

        // A double tap on a mine turns the mask on and stops the timer at once. After 0.3 s a
        // neighbour is open. After 3 s the lose animations run, one lose record is saved and every
        // hex is uncovered.
        _run("tap " + mine, "tap " + mine);
        Assert.True(stage.GB_all_mask.activeSelf);
        Assert.False(stage.is_timing);
        _run("wait 0.3");
        Assert.Contains(_beside(_hex(mine)), hex => !_covered(hex));
        _run("wait 3");
        Assert.Equal(true, stage.Ani_this.parameters["lose_in"]);
        Assert.Equal(true, stage.Ani_this_sub.parameters["game_over"]);
        Assert.Equal(Game_result.lose, Assert.Single(Game_manager.Records).Game_Result_record);
        Assert.DoesNotContain(stage.Hex_Datas_Stage, _covered);
    }

    [Fact]
    public void The_good_start_uncovers_a_zero_and_floods_its_neighbours()
    {
        _start(Game_mode.Traditional);
        // After a second the good start has uncovered a zero hex together with all its neighbours,
        // opened no mine and cleared is_first_hex.
        _run("wait 1");
        Hex_data zero = stage.Hex_Datas_Stage.First(hex => !_covered(hex) && hex.Mine_Count_Round_this == Mine_count_round.Main_num0);

        Assert.All(_beside(zero), hex => Assert.False(_covered(hex)));
        Assert.DoesNotContain(stage.Hex_Datas_Stage, hex => !_covered(hex) && hex.Hex_State_this == Hex_state_discover.Main_mine);
        Assert.False(stage.is_first_hex);
    }

    [Fact]
    public void A_board_with_no_empty_zero_starts_without_the_good_start()
    {
        // Set before _start so the board is built with 55 mines. Then no safe zero exists and
        // nothing starts uncovered, yet a double tap on a safe hex still opens it.
        Game_manager.Mine_count = 55;
        _start(Game_mode.Traditional);
        Assert.DoesNotContain(stage.Hex_Datas_Stage, hex => hex.Hex_State_this == Hex_state_discover.nai && hex.Mine_Count_Round_this == Mine_count_round.Main_num0);
        Assert.All(stage.Hex_Datas_Stage, hex => Assert.True(_covered(hex)));

        int hex = _find(one => one.Hex_State_this == Hex_state_discover.nai);
        _run("tap " + hex, "tap " + hex, "wait 0.3");
        Assert.False(_covered(_hex(hex)));
    }

    [Fact]
    public void A_first_tap_on_a_mine_moves_it_and_recounts_the_board()
    {
        _start(Game_mode.Traditional);
        // The restart creates a new Play_stage_control, so stage is fetched again before the
        // search.
        _run("send Play_stage_control _game_restart", "wait 0.1");
        stage = GameObject.Find("Play_stage_control").GetComponent<Play_stage_control>();
        int mine = _find(hex => hex.Hex_State_this == Hex_state_discover.Main_mine);

        //在好的开局之前双击地雷
        _run("tap " + mine, "tap " + mine, "wait 1");
        // The tapped hex is no longer a mine. The mine list, the covered safe list and every
        // neighbour count are rebuilt to match, and the mask stays off.
        Assert.Equal(Hex_state_discover.nai, _hex(mine).Hex_State_this);
        Assert.Equal(stage.Hex_Datas_Stage.Where(hex => hex.Hex_State_this == Hex_state_discover.Main_mine), stage.Hex_Datas_Mine.OrderBy(stage.Hex_Datas_Stage.IndexOf));
        Assert.Equal(stage.Hex_Datas_Stage.Where(hex => _covered(hex) && hex.Hex_State_this == Hex_state_discover.nai), stage.Hex_Datas_Unmine_Covered);
        Assert.All(stage.Hex_Datas_Stage, hex => Assert.Equal(_beside(hex).Count(other => other.Hex_State_this == Hex_state_discover.Main_mine), (int)hex.Mine_Count_Round_this));
        Assert.False(stage.GB_all_mask.activeSelf);
    }

    [Fact]
    public void A_double_tap_on_a_number_uncovers_its_neighbours_but_the_marked_mines()
    {
        _start(Game_mode.Traditional);
        // Picks an uncovered number with at least one covered safe neighbour, then single-taps
        // each neighbouring mine to mark it.
        int number = _find(hex => !_covered(hex) && hex.Mine_Count_Round_this > 0 && _beside(hex).Any(other => _covered(other) && other.Hex_State_this == Hex_state_discover.nai));
        var mines = _beside(_hex(number)).Where(hex => hex.Hex_State_this == Hex_state_discover.Main_mine).ToList();
        foreach (Hex_data mine in mines) _run("tap " + stage.Hex_Datas_Stage.IndexOf(mine), "wait 0.3");

        // Double-tapping the number uncovers every other neighbour and leaves the marked mines
        // marked.
        _run("tap " + number, "tap " + number, "wait 0.3");
        Assert.All(mines, mine => Assert.Equal(Hex_cover.Main_covered_marked, mine.Hex_cover_this));
        Assert.All(_beside(_hex(number)).Except(mines), hex => Assert.False(_covered(hex)));
        Assert.False(stage.GB_all_mask.activeSelf);
    }
}
