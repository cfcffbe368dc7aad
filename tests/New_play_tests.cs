/*
 * Plays whole New_play rounds through the Example_test helpers. A test starts a board with _start,
 * picks hexes by index with _find and _hex, and acts through _run command strings such as "tap",
 * "send", "wait" and "mouse". The "show" output of _run doubles as a readable dump of the screen.
 * The tests cover the item menu, chocolate, bombs, defusing and the number/item switch. Each test
 * reads state back from the stage field after waits let animations and timers finish.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class New_play_tests : Example_test
{
    /// <summary>
    /// Counts the stage hexes whose discovered state equals the given value, for the board
    /// composition checks right after a start.
    /// </summary>
    int _count(Hex_state_discover state)
    {
        return stage.Hex_Datas_Stage.Count(hex => hex.Hex_State_this == state);
    }

    [Fact]
    public void New_play_game()
    {
        // With start argument 6 the board must hold two to four chocolates, exactly one dismantle
        // item, four to six men and exactly one entry.
        _start(Game_mode.New_play, 6);
        Assert.InRange(_count(Hex_state_discover.Main_choco), 2, 4);
        Assert.Equal(1, _count(Hex_state_discover.Main_dismantle));
        Assert.InRange(_count(Hex_state_discover.Main_man), 4, 6);
        Assert.Equal(1, _count(Hex_state_discover.Main_entry));
        Assert.Contains(stage.Hex_Datas_Stage, hex => _sprite(hex) == "brief_light/Main_covered_disable");
        // Every neighbour of each hex that starts uncovered must already be enabled.
        Assert.All(stage.Hex_Datas_Stage.Where(hex => !_covered(hex)).SelectMany(_beside), hex => Assert.True(hex.is_enabled));

        int choco = _find(hex => _covered(hex) && hex.Hex_State_this == Hex_state_discover.Main_choco);
        _run("tap " + choco);
        // A covered chocolate hex offers four menu entries. Uncovering it through the menu and
        // waiting 0.3 s lets the reveal finish before the next taps.
        Assert.Contains("open: Hex_menu, Item_uncover, Item_mark, Item_dismantle,", _run("show"));
        _run("send Hex_menu _uncover_current_hex", "wait 0.3");
        //另一格的菜单开着时点它：只剩它的选项
        _run("tap " + _find(hex => _covered(hex) && hex.mine_Orders_this.Length > 0), "tap " + choco);
        Assert.Contains("open: Hex_menu, Item_use,", _run("show"));
        // Using the chocolate adds exactly one to the stock and turns the hex into a nai hex. The
        // HUD text follows the new counter.
        _run("send Hex_menu _use_current_hex", "wait 0.1");
        Assert.Equal(1, stage.Ca_Chocolate_count);
        Assert.Equal(Hex_state_discover.nai, _hex(choco).Hex_State_this);
        Assert.Contains("text HUD_right/chocolate_data: 巧克力：1", _run("show"));
        Assert.Contains("text Score_panel/score_output: ", _run("show"));

        //活雷结束本局
        _run("send Play_stage_control Ca_Score 3000", "wait 1");
        // With the score at 3000, uncovering any live mine and waiting 3 s ends the round. It
        // leaves a single end record, and that same object becomes Best_record_new.
        _menu(_find(hex => hex.Hex_State_this == Hex_state_discover.Main_mine), "_uncover_current_hex");
        _run("wait 3");
        Assert.Equal(Game_result.end, Assert.Single(Game_manager.Records).Game_Result_record);
        Assert.Same(Game_manager.Records[0], Game_manager.Best_record_new);
        // The engine's exception counter must still be zero after the whole sequence.
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void A_bomb_direction_hex_blows_its_line_on_a_double_tap()
    {
        _start(Game_mode.New_play);
        int entry = _find(hex => hex.Hex_State_this == Hex_state_discover.Main_entry);
        // The board is at level 9 before the entry hex is used. After a second, some hex is
        // expected to hold a state from Main_bomb_d0 through Main_bomb_8, and the range check
        // relies on those values being consecutive in the enum.
        _run("send Play_stage_control Game_level 9");
        _menu(entry, "_uncover_current_hex");
        _menu(entry, "_use_current_hex");
        _run("wait 1");
        int bomb = _find(hex => hex.Hex_State_this >= Hex_state_discover.Main_bomb_d0 && hex.Hex_State_this <= Hex_state_discover.Main_bomb_8);
        _menu(bomb, "_uncover_current_hex");

        // Two taps with no wait between them act as a double tap. The hex turns Main_bomb_do, and
        // at least one neighbour ends dismantled and uncovered.
        _run("tap " + bomb, "tap " + bomb, "wait 0.5");
        Assert.Equal(Hex_state_discover.Main_bomb_do, _hex(bomb).Hex_State_this);
        Assert.Contains(_beside(_hex(bomb)), hex => hex.is_dismantled && !_covered(hex));
    }

    //拆弹：每根条在 Mid 中（或立即）按下，或一直不按
    Hex_data _defuse(Func<Dismantle_element, bool> press_when)
    {
        // Opens the defuse panel on the first live mine, then handles each active bar in turn.
        // Every 0.02 s it asks press_when about the bar, and on true it sends one press and moves
        // to the next bar. A bar gets at most 500 polls (about 10 s), and polling also stops once
        // the panel object goes inactive. The mine is read again with _hex after the panel is gone
        // and returned.
        int mine = _find(hex => hex.Hex_State_this == Hex_state_discover.Main_mine);
        _menu(mine, "_dismantle_mine");
        Dismantle_control control = GameObject.Find("Dismantle_control").GetComponent<Dismantle_control>();
        foreach (Dismantle_element bar in control.Dismantle_elements_this.Where(bar => bar.gameObject.activeSelf))
        {
            for (int step = 0; step < 500 && control.gameObject.activeSelf; step++)
            {
                if (press_when(bar))
                {
                    _run("send Dismantle_control _dismantle_single");
                    break;
                }
                _run("wait 0.02");
            }
        }
        _run("wait 0.1");
        // Whatever the outcome, the panel must be closed and the mine uncovered.
        Assert.False(control.gameObject.activeSelf);
        Assert.False(_covered(_hex(mine)));
        return _hex(mine);
    }

    [Fact]
    public void Defuse()
    {
        _start(Game_mode.New_play);
        // A press counts as inside the band when the handle is within 60 units of the bar's Mid
        // marker on the y axis.
        Hex_data mine = _defuse(bar => Math.Abs(bar.Handle.localPosition.y - bar.Mid.localPosition.y) < 60);
        Assert.True(mine.is_dismantled);
        Assert.Equal("brief_light/Main_mine_dismantled", _sprite(mine));
        // One successful defuse leaves Handle_speed_rate between 1.04 and 1.05 and turns the
        // global mask off.
        Assert.InRange(stage.Handle_speed_rate, 1.04f, 1.05f);
        Assert.False(stage.GB_all_mask.activeSelf);
    }

    [Fact]
    public void A_press_outside_the_band_or_no_press_fails_the_defuse_and_the_rate_stops_at_1_3()
    {
        _start(Game_mode.New_play);
        // Pressing only when the handle is above y 900 lands outside the band, so the defuse fails
        // and the mask stays on.
        Assert.False(_defuse(bar => bar.Handle.localPosition.y > 900).is_dismantled);
        Assert.True(stage.GB_all_mask.activeSelf);

        _start(Game_mode.New_play, 3);
        // From a rate of 1.28, a defuse with no press at all fails. The rate then ends between
        // 1.29 and 1.3 and goes no higher.
        _run("send Play_stage_control Handle_speed_rate 1.28");
        Assert.False(_defuse(bar => false).is_dismantled);
        Assert.InRange(stage.Handle_speed_rate, 1.29f, 1.3f);
    }

    [Fact]
    public void Chocolate()
    {
        _start(Game_mode.New_play);
        // One chocolate in stock is used once, so the stock drops to 0 and the handle rate is set
        // to exactly 0.7.
        _run("send Play_stage_control Ca_Chocolate_count 1", "send Play_stage_control _use_chocolate");
        Assert.Equal((0, 0.7f), (stage.Ca_Chocolate_count, stage.Handle_speed_rate));
        _run("wait 1");
        // One second later the rate has crept up to about 0.705, roughly 0.005 per second.
        Assert.InRange(stage.Handle_speed_rate, 0.704f, 0.706f);
        _run("send Play_stage_control _use_chocolate", "wait 0.02");
        // A second use with an empty stock must not put the rate back to 0.7.
        Assert.NotEqual(0.7f, stage.Handle_speed_rate);
    }

    //拖动炸弹按钮，在格子上放下
    void _drop_bomb(Hex_data hex)
    {
        // The mouse position is the hex's world position plus (540, 860). For example, a drag to
        // (600, 860) shows the bomb at (60, 0, 0). The drag begins at the bomb button, nudges
        // once, then moves over the hex, drags again and ends, and the 0.1 s wait lets the blast
        // land.
        Vector3 at = hex.Hex_Element_this.transform.position;
        _run("mouse 540 860", "send Boom_display _OnBeginDrag", "mouse 570 890", "send Boom_display _OnDrag");
        _run("mouse " + (at.x + 540) + " " + (at.y + 860), "send Boom_display _OnDrag", "send Boom_display _OnEndDrag", "wait 0.1");
    }

    [Fact]
    public void Bombs()
    {
        _start(Game_mode.New_play);
        // Dropping on a covered mine uses one of the two bombs. The mine ends dismantled and
        // uncovered, its bomb reference is cleared and the dump lists no bomb.
        _run("send Play_stage_control Ca_Bombs_count 2");
        Hex_data target = _hex(_find(hex => _covered(hex) && hex.Hex_State_this == Hex_state_discover.Main_mine));
        _drop_bomb(target);
        Assert.Equal(1, stage.Ca_Bombs_count);
        Assert.True(target.is_dismantled);
        Assert.False(_covered(target));
        Assert.Null(target.Boom_Behv_this);
        Assert.DoesNotContain("bomb at", _run("show"));

        int man = _find(hex => _covered(hex) && hex.Hex_State_this == Hex_state_discover.Main_man);
        _menu(man, "_uncover_current_hex");
        // Bombing an uncovered man kills it. From a score of 5000 it leaves between 4000 and 4100,
        // about 1000 less, and the second bomb empties the stock.
        _run("send Play_stage_control Ca_Score 5000");
        _drop_bomb(_hex(man));
        Assert.Equal(Hex_state_discover.Main_man_dead, _hex(man).Hex_State_this);
        Assert.InRange(stage.Ca_Score, 4000, 4100);
        Assert.Equal(0, stage.Ca_Bombs_count);
    }

    [Fact]
    public void A_bomb_dropped_far_from_the_moved_board_blows_the_nearest_hex()
    {
        _start(Game_mode.New_play);
        // The board is dragged 3000 units to the right before the drop, so the release point (60,
        // 0, 0) is more than 1000 from every hex.
        _run("send Play_stage_control Ca_Bombs_count 2", "mouse 500 500", "send hex/3 _on_drag_begin", "mouse 3500 500", "send hex/3 _on_drag");
        //在屏幕空处放下，离每个格子都超过 1000
        _run("mouse 540 860", "send Boom_display _OnBeginDrag", "mouse 600 860", "send Boom_display _OnDrag", "send Boom_display _OnEndDrag", "wait 0.1");
        // The hex nearest to (60, 0, 0) is still blown and no bomb object is left over. A later
        // ordinary drop on a covered hex still dismantles it without errors.
        Hex_data nearest = stage.Hex_Datas_Stage.OrderBy(hex => (hex.Hex_Element_this.transform.position - new Vector3(60, 0, 0)).magnitude).First();
        Assert.True(nearest.is_dismantled);
        Assert.Empty(stage.Boom_Display_this.Boom_Behvs_this);
        Hex_data next = _hex(_find(_covered));
        _drop_bomb(next);
        Assert.True(next.is_dismantled);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void A_cancelled_bomb_and_a_bomb_on_an_occupied_hex_are_refunded()
    {
        _start(Game_mode.New_play);
        // With one bomb in stock, starting and nudging the drag leaves a pending bomb at (60, 0,
        // 0).
        _run("send Play_stage_control Ca_Bombs_count 1", "mouse 540 860", "send Boom_display _OnBeginDrag", "mouse 600 860", "send Boom_display _OnDrag");
        Assert.Contains("bomb at (60, 0, 0)", _run("show"));
        Boom_behv bomb = stage.Boom_Display_this.Boom_Behv_current;

        // After two _traverse_get_position calls on the same pending bomb, the stock reads 1.
        // Cancelling the drag then raises it to 2 and destroys the bomb object.
        stage._traverse_get_position(bomb);
        stage._traverse_get_position(bomb);
        Assert.Equal(1, stage.Ca_Bombs_count);
        _run("send Boom_display _cancel", "wait 0.02");
        Assert.Equal(2, stage.Ca_Bombs_count);
        // This uses == rather than Assert.Null so that Unity's equality for destroyed objects
        // applies.
        Assert.True(bomb == null);
    }

    [Fact]
    public void Numbers_or_items()
    {
        _start(Game_mode.New_play);
        int man = _find(hex => _covered(hex) && hex.Hex_State_this == Hex_state_discover.Main_man);
        _menu(man, "_uncover_current_hex");
        Assert.Equal("brief_light/Main_man", _sprite(_hex(man)));

        // Each _click_switch toggles the uncovered man between its item sprite and its
        // neighbour-count sprite, so two clicks bring the item back.
        _run("send Switch_num _click_switch");
        Assert.Equal("brief_light/" + _hex(man).Mine_Count_Round_this, _sprite(_hex(man)));
        _run("send Switch_num _click_switch");
        Assert.Equal("brief_light/Main_man", _sprite(_hex(man)));
    }
}
