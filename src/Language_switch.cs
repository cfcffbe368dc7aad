using UnityEngine;
using UnityEngine.UI;

public class Language_switch : MonoBehaviour
{
    public string[] strs_text;
    Text Text_this;
    public void _set_language()
    {
        if (strs_text.Length > 0)
        {
            // The language enum's integer value picks the string and is clamped into range: 5 with
            // three strings gives index 2. An empty array leaves the text unchanged.
            int language_index = Game_manager.Game_Language_this.GetHashCode();

            if (language_index >= strs_text.Length)
            {
                language_index = strs_text.Length - 1;
            }
            if (language_index < 0)
            {
                language_index = 0;
            }

            Text_this.text = strs_text[language_index];
        }
    }
    public void _set_font(Font in_font)
    {
        Text_this.font = in_font;
    }
    private void OnDestroy()
    {
        Game_manager.ACT_language_changed -= _set_language;
        Game_manager.ACT_font_changed -= _set_font;
    }
    private void Start()
    {
        Text_this = transform.GetComponent<Text>();
        _set_language();
        // Subscribes after the first update; OnDestroy removes both handlers from the static
        // events.
        Game_manager.ACT_language_changed += _set_language;
        Game_manager.ACT_font_changed += _set_font;
    }
    // Update is called once per frame
    private void Update()
    {

    }
}
