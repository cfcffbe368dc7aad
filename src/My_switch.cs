/*
 * Flips is_on on each _click_switch and passes the new value to Act_click_return, if any is set.
 */
using System;
using UnityEngine;

/// <summary>
/// 开关：每次点击翻转状态，并把新状态交给订阅者
/// </summary>
public class My_switch : MonoBehaviour
{
    public bool is_on;
    public Action<bool> Act_click_return;
    //场景中按钮的点击事件
    public void _click_switch()
    {
        is_on = !is_on;
        if (Act_click_return != null)
        {
            Act_click_return(is_on);
        }
    }
}
