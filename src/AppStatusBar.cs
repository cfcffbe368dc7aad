/*
 * On Android only, Awake copies the inspector settings to AndroidStatusBar: dimmed when statusBar
 * is off, plus the chosen visibility state.
 */
using UnityEngine;

public class AppStatusBar : MonoBehaviour
{
    [Tooltip("状态栏是否显示状态及通知")]
    public bool statusBar;
    [Tooltip("状态栏样式")]
    public AndroidStatusBar.States states = AndroidStatusBar.States.Visible;

    void Awake()
    {
        //仅在安卓平台设置状态栏
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidStatusBar.dimmed = !statusBar;
            AndroidStatusBar.statusBarState = states;
        }
    }
}
