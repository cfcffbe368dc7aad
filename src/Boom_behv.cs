/*
 * One bomb being dragged: Boom_display creates it and forwards drag and release to it, and it
 * removes itself from that display's list when destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Boom_behv : MonoBehaviour
{
    public Boom_display Boom_Display_this;
    private Vector3 this_position;
    public Hex_data Hex_Data_to_this;
    public void _on_pointer_down()
    {

    }
    public void _on_pointer_up()
    {
        transform.localPosition = Boom_Display_this.Play_Stage_Control_this._traverse_get_position(this);
        Boom_Display_this._do_boom();
    }
    public void _on_pointer_drag()
    {
        // Mouse position minus a fixed (540, 860) offset, scaled by the canvas scale; for example,
        // mouse (640, 960) at scale 0.01 gives (1, 1, 0).
        this_position = (Input.mousePosition - new Vector3(540, 860, 0)) * Boom_Display_this.Rect_Canvas.localScale.x;
        transform.position = this_position;
    }
    private void OnDestroy()
    {
        Boom_Display_this.Boom_Behvs_this.Remove(this);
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
