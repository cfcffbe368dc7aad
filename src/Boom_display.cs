using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns a drag on the bomb button into a placed bomb and detonates on release. _OnBeginDrag
/// records the start point. _OnDrag spawns at most one bomb per drag, once the pointer passes
/// senstive_value and Play_stage_control has stock, then keeps moving it. _OnEndDrag drops the
/// bomb, and the drop detonates every bomb in Boom_Behvs_this. _cancel destroys the listed bombs
/// instead and refunds each one.
/// </summary>
public class Boom_display : MonoBehaviour
{
    /// <summary>
    /// 炸弹的预制体
    /// </summary>
    public GameObject prb_GB;
    /// <summary>
    /// 用于放置炸弹的画布
    /// </summary>
    public Transform creat_can;
    /// <summary>
    /// 原始位置记录
    /// </summary>
    private Vector3 ori_pos;
    /// <summary>
    /// 拖动敏感度
    /// </summary>
    public float senstive_value;
    /// <summary>
    /// 游戏控制器
    /// </summary>
    public Play_stage_control Play_Stage_Control_this;
    /// <summary>
    /// 画布的rect
    /// </summary>
    public RectTransform Rect_Canvas;
    /// <summary>
    /// 当前炸弹的行为
    /// </summary>
    public Boom_behv Boom_Behv_current;
    /// <summary>
    /// 炸弹按钮集合
    /// </summary>
    public GameObject Buttons_can;
    /// <summary>
    /// 炸弹行为列表
    /// </summary>
    public List<Boom_behv> Boom_Behvs_this = new List<Boom_behv>();
    /// <summary>
    /// 是否可以点击预安放
    /// </summary>
    private bool is_ready_creat = true;
    /// <summary>
    /// 开始拖拽炸弹
    /// </summary>
    public void _OnBeginDrag()
    {
        // Stored in the same canvas-scaled units that _OnDrag measures in; the current bomb is
        // cleared so a drag that spawns nothing moves nothing.
        ori_pos = Input.mousePosition * Rect_Canvas.localScale.x;
        Boom_Behv_current = null;
    }
    /// <summary>
    /// 拖拽炸弹
    /// </summary>
    public void _OnDrag()
    {
        // For example, with scale 1 and senstive_value 20, a 25-unit move spawns a bomb and a
        // 15-unit move does not yet.
        if ((Input.mousePosition * Rect_Canvas.localScale.x - ori_pos).magnitude > senstive_value && is_ready_creat == true)
        {
            if (Play_Stage_Control_this.Ca_Bombs_count > 0)
            {
                GameObject temp = Instantiate(prb_GB, creat_can);
                Play_Stage_Control_this.Ca_Bombs_count--;
                Boom_Behv_current = temp.GetComponent<Boom_behv>();
                Boom_Behvs_this.Add(Boom_Behv_current);
                Boom_Behv_current.Boom_Display_this = this;
            }
            // Cleared even when stock is zero, so each drag gets one spawn attempt until
            // _OnEndDrag rearms it.
            is_ready_creat = false;

        }
        if (Boom_Behv_current != null)
        {
            Boom_Behv_current._on_pointer_drag();
        }
    }
    /// <summary>
    /// 拖拽后放下炸弹
    /// </summary>
    public void _OnEndDrag()
    {
        is_ready_creat = true;
        if (Boom_Behv_current != null)
        {
            Boom_Behv_current._on_pointer_up();
        }
    }
    /// <summary>
    /// 引爆
    /// </summary>
    public void _do_boom()
    {
        //将炸弹集合当中的各个炸弹所在格子标记为已拆除并揭露，将hex数据中的Boom_Behv_this删除，销毁炸弹gameobject
        for (int i = 0; i < Boom_Behvs_this.Count; i++)
        {
            // Needs Hex_Data_to_this set on every listed bomb.
            Boom_Behvs_this[i].Hex_Data_to_this.is_dismantled = true;
            Boom_Behvs_this[i].Hex_Data_to_this.Hex_Element_this._uncover();
            Boom_Behvs_this[i].Hex_Data_to_this.Boom_Behv_this = null;
            // Destroy is deferred to the end of the frame, so Boom_behv.OnDestroy removes entries
            // from this list after the loop instead of shifting indices during it.
            Destroy(Boom_Behvs_this[i].gameObject);
        }
    }
    public void _cancel()
    {
        //取消，摧毁当前过程中的爆炸物逻辑物体以及爆炸物集合，炸弹数量+1
        for (int i = 0; i < Boom_Behvs_this.Count; i++)
        {
            Destroy(Boom_Behvs_this[i].gameObject);
            Play_Stage_Control_this.Ca_Bombs_count++;
        }
        Boom_Behvs_this.Clear();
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
