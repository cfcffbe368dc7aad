/*
 * At Start, sizes each element to the target rect, scaling only its height (vertical) or only its
 * width by the matching scale_percent entry; for example, 0.25 of a 400-high rect gives 100.
 * scale_percent needs at least as many entries as rect_elements.
 */
using UnityEngine;

public class WH_set_by_parent : MonoBehaviour
{
    [Tooltip("做出调整的目标")]
    public RectTransform aim_rect;
    [Tooltip("是否为垂直拆分")]
    public bool is_vertical;

    [Tooltip("元素")]
    public RectTransform[] rect_elements;
    [Tooltip("分配的比例")]
    public float[] scale_percent;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < rect_elements.Length; i++)
        {
            if (is_vertical)
            {
                rect_elements[i].sizeDelta = new Vector2(aim_rect.rect.width, aim_rect.rect.height * scale_percent[i]);
            }
            else
            {
                rect_elements[i].sizeDelta = new Vector2(aim_rect.rect.width * scale_percent[i], aim_rect.rect.height);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
