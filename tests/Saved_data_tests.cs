/*
 * Checks that options and records survive a save and a read. Every option is set to a non-default
 * value and one record is added, then both are written. In-memory state is reset with
 * _default_options and Records.Clear, and reading must restore each value exactly, including the
 * float cost time 12.5.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class Saved_data_tests : Example_test
{
    [Fact]
    public void Saved_options_and_records()
    {
        _start(Game_mode.Traditional);
        // Starting a game creates the Hex_data folder under data_path, where both files go.
        Assert.True(Directory.Exists(data_path + "/Hex_data"));
        Game_manager.View_Control_Mode_this = View_control_mode.Handle_left_mid;
        Game_manager.UI_Style_this = Texture_style.brief_dark;
        Game_manager.Use_Ani_this = Use_ani.NO;
        Game_manager.Use_Sound_this = Use_sound.NO;
        Game_manager.Use_Music_this = Use_music.NO;
        Game_manager.New_Player_this = New_player.NO;
        Game_manager.Game_Language_this = Game_language.Russian;
        Game_manager.Show_Thanks_List_this = Show_thanks_list.No;
        var played = new DateTime(2026, 3, 4, 5, 6, 7);
        Game_manager.Records.Add(new Record(played, Game_mode.Challenge, Game_result.end, 12.5f, 3400));
        Game_manager._save_option();
        Game_manager._save_record();

        // The reset comes before reading, so the asserts pass only if the values really come from
        // the files.
        _default_options();
        Game_manager.Records.Clear();
        Game_manager._read_option();
        Game_manager._read_record();

        Assert.Equal(View_control_mode.Handle_left_mid, Game_manager.View_Control_Mode_this);
        Assert.Equal(Texture_style.brief_dark, Game_manager.UI_Style_this);
        Assert.Equal(Use_ani.NO, Game_manager.Use_Ani_this);
        Assert.Equal(Use_sound.NO, Game_manager.Use_Sound_this);
        Assert.Equal(Use_music.NO, Game_manager.Use_Music_this);
        Assert.Equal(New_player.NO, Game_manager.New_Player_this);
        Assert.Equal(Game_language.Russian, Game_manager.Game_Language_this);
        Assert.Equal(Show_thanks_list.No, Game_manager.Show_Thanks_List_this);
        Record read = Assert.Single(Game_manager.Records);
        // The tuple compares all five record fields in one assert.
        Assert.Equal((played, Game_mode.Challenge, Game_result.end, 12.5f, 3400), (read.date, read.Game_Mode_record, read.Game_Result_record, read.cost_time, read.score));
    }
}
