/*
 * Fills one row of the record list from its Record. _set_item_data writes the date, a mode label,
 * the cost time, the score and a result label into the row's Text fields. It does nothing while
 * Record_this is unset.
 */
using UnityEngine.UI;
using UnityEngine;

public class Record_item : MonoBehaviour
{
    public Record Record_this;
    [Header("菜单元素")]
    public Text Date;
    public Text Mode;
    public Text Cost_time;
    public Text Score;
    public Text Result;
    public Text Detils;
    public void _set_item_data()
    {
        if (Record_this != null)
        {
            Date.text = Record_this.date.ToString("yyyy-MM-dd HH:mm:ss");
            string mode_string = string.Empty;
            // A mode outside the three listed cases leaves the label empty, and the result switch
            // below behaves the same way.
            switch (Record_this.Game_Mode_record)
            {
                case Game_mode.Traditional: mode_string = "传统"; break;
                case Game_mode.Challenge: mode_string = "挑战"; break;
                case Game_mode.New_play: mode_string = "新玩"; break;
            }
            Mode.text = mode_string;
            // Fixed-point format with two decimals, so 12.3456 shows as 12.35.
            Cost_time.text = Record_this.cost_time.ToString("f2");
            Score.text = Record_this.score.ToString();
            string result_string = string.Empty;
            switch (Record_this.Game_Result_record)
            {
                case Game_result.win: result_string = "成功"; break;
                case Game_result.lose: result_string = "失败"; break;
                case Game_result.end: result_string = "结束"; break;
            }
            Result.text = result_string;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
