/*
 * Unity 引擎的替身（stand-in for the Unity engine）：UnityEngine.UI 中脚本用到的组件，只保存数值。
 */
namespace UnityEngine.UI
{
    public sealed class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public float alphaHitTestMinimumThreshold;
    }

    public sealed class Text : Behaviour
    {
        public string text = "";
        public Font font;
    }

    //选中一项时改 value，并像 Unity 一样通知 onValueChanged
    public sealed class Dropdown : Behaviour
    {
        int _value;
        public System.Action<int> onValueChanged;
        public int value
        {
            get { return _value; }
            // Notifies even when the value is unchanged, a case Unity's Dropdown skips.
            set { _value = value; if (onValueChanged != null) onValueChanged(value); }
        }
    }

    public sealed class ScrollRect : Behaviour
    {
        public RectTransform content;
    }
}
