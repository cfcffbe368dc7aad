/*
 * Starts each game mode with Hex_group_count 5 from Example_test and checks the opening board: the
 * main scene is active, 61 hexes, the mode's mine count, and no counted engine exceptions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Board_tests : Example_test
{
    [Theory]
    [InlineData(Game_mode.Traditional, 10)]
    [InlineData(Game_mode.Challenge, 7)]
    [InlineData(Game_mode.New_play, 7)]
    public void Each_mode_starts_a_board_of_rings_mines_and_numbers(Game_mode mode, int mines)
    {
        Play_stage_control stage = _start(mode);

        Assert.Equal("Main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(61, stage.Hex_Datas_Stage.Count);
        Assert.Equal(mines, stage.Hex_Datas_Stage.Count(hex => hex.Hex_State_this == Hex_state_discover.Main_mine));
        foreach (Hex_data hex in stage.Hex_Datas_Stage)
        {
            // Neighbours come from positions one hex_distance apart, so each number is checked
            // against the layout itself.
            Assert.Equal(_beside(hex).Count(other => other.Hex_State_this == Hex_state_discover.Main_mine), (int)hex.Mine_Count_Round_this);
        }
        Assert.Equal(0, Engine.Exceptions);
    }
}
