/*
 * 外部安卓状态栏工具的替身（stand-in for the outside Android status-bar helper）：
 * 只有 AppStatusBar 用到的成员，保存交给它的设置，好让示例显示。
 */
public class AndroidStatusBar
{
    public enum States { Visible }

    public static bool dimmed;
    public static States statusBarState;
}
