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

    public sealed class Dropdown : Behaviour
    {
        public int value;
    }

    public sealed class ScrollRect : Behaviour
    {
        public RectTransform content;
    }
}
