/*
 * Holds per-language string sets for Text components: each Language_text picks one string by an
 * index clamped into its array, and Language_manager keeps an inspector-set array of them.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Language_text
{
    public Text Text_this;
    public string[] strs;
    public void _set_language(int language_index)
    {
        // An empty array leaves the text unchanged; otherwise an out-of-range index is clamped to
        // the nearest end.
        if (strs.Length>0)
        {
            if (language_index >= strs.Length)
            {
                language_index = strs.Length - 1;
            }
            if (language_index < 0)
            {
                language_index = 0;
            }

            Text_this.text = strs[language_index];
        }
    }
}
public class Language_manager:MonoBehaviour
{
    public Language_text[] Language_Text_array;
    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {

    }
}
