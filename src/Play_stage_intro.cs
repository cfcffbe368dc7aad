/*
 * Runs a step-by-step gameplay tutorial. Start hides every object in GBS_to_delay.
 * _click_next_intro moves through the GBS_intro panels one at a time, but only while the player is
 * flagged as new. _click_skip closes the mask, all panels and the skip control, clears the
 * new-player flag and re-enables the hidden objects.
 */
using UnityEngine;

public class Play_stage_intro : MonoBehaviour
{
    [Tooltip("所有在播放玩法说明阶段时，应当被关闭的物体")]
    public GameObject[] GBS_to_delay;

    [Tooltip("玩法教学的界面，将按照次序排列")]
    public GameObject[] GBS_intro;

    [Tooltip("遮挡做出响应的物体")]
    public GameObject GB_mask;

    [Tooltip("跳过玩法教学的工具")]
    public GameObject GB_skip;

    private int index;
    public void _click_next_intro()
    {

        if (Game_manager.New_Player_this == New_player.YES)
        {
            // Advancing stops at the last panel. With 3 panels, index goes 0, 1, 2, and further
            // clicks leave panel 2 shown.
            if (index < GBS_intro.Length-1)
            {
                GBS_intro[index].gameObject.SetActive(false);
                index++;
                if (index < GBS_intro.Length)
                {
                    GBS_intro[index].gameObject.SetActive(true);
                }
            }
        }

    }
    public void _click_skip()
    {
        GB_mask.SetActive(false);
        for (int i = 0; i < GBS_intro.Length; i++)
        {
            GBS_intro[i].gameObject.SetActive(false);
        }
        GB_skip.SetActive(false);
        Game_manager.New_Player_this = New_player.NO;
        for (int i = 0; i < GBS_to_delay.Length; i++)
        {
            GBS_to_delay[i].gameObject.SetActive(true);
        }
    }
    void Start()
    {
        for (int i = 0; i < GBS_to_delay.Length; i++)
        {
            GBS_to_delay[i].gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
