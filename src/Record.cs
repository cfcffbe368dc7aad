/*
 * Serializable result of one game: when it was played, the mode, the outcome, the time spent and
 * the score.
 */
using UnityEngine;
using System;

[Serializable]
public class Record
{
    public DateTime date;
    /// <summary>
    /// 游戏模式
    /// </summary>
    public Game_mode Game_Mode_record;
    /// <summary>
    /// 游戏结果
    /// </summary>
    public Game_result Game_Result_record;
    /// <summary>
    /// 花费时间
    /// </summary>
    public float cost_time;
    /// <summary>
    /// 分数
    /// </summary>
    public int score;
    /// <summary>
    /// Leaves every field at its default, for creating an empty record.
    /// </summary>
    public Record()
    {
    }
    /// <summary>
    /// Copies each argument into its field.
    /// </summary>
    public Record(DateTime in_date, Game_mode in_GM, Game_result in_GR, float in_cost_time, int in_score)
    {
        date = in_date;
        Game_Mode_record = in_GM;
        Game_Result_record = in_GR;
        cost_time = in_cost_time;
        score = in_score;
    }
}
