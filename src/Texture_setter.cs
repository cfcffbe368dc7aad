/*
 * Gives this Image a sprite built from the Game_manager texture named by the current UI style plus
 * texture_standard_name. The sprite is rebuilt whenever ACT_texture_changed fires.
 */
using UnityEngine.UI;
using UnityEngine;

[RequireComponent(typeof(Image))]
public class Texture_setter : MonoBehaviour
{

    [Tooltip("选择的贴图的类别")]
    public string texture_standard_name;
    private Image Image_this;
    public Vector4 border;
    private void _set_texture()
    {
        Texture2D t2d = Game_manager._get_texture2d_by_name(Game_manager.UI_Style_this.ToString() + "/" + texture_standard_name);

        // Pivot at the centre, 100 pixels per unit, with border used for nine-slice scaling.
        Image_this.sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), new Vector2(0.5f, 0.5f),
            100, 1, SpriteMeshType.Tight, border);
    }
    void Start()
    {
        Image_this = GetComponent<Image>();
        Game_manager.ACT_texture_changed += _set_texture;
        _set_texture();
    }
    private void OnDestroy()
    {
        Game_manager.ACT_texture_changed -= _set_texture;
    }
}
