/*
 * Sets a container's height to its active child count times one element's height times plex, with
 * a floor of 100.
 */
using UnityEngine;

public class Scale_adapt : MonoBehaviour
{
    [Tooltip("被调整的目标容器")]
    public RectTransform aim_rect;

    [Tooltip("容器中任意一个元素")]
    public RectTransform single_rect;

    [Tooltip("可变容器")]
    public Transform can;

    [Tooltip("占比")]
    public float plex;
    public void _set_scale()
    {
        int num_item = 0;
        foreach (Transform item in can)
        {
            if (item.gameObject.activeSelf)
            {
                num_item++;
            }
        }
        // Example: 4 active rows of height 50 with plex 1.2 give 240, while zero rows give 0,
        // which is raised to 100 below.
        aim_rect.sizeDelta = new Vector2(aim_rect.sizeDelta.x, single_rect.sizeDelta.y * plex * num_item);
        if (aim_rect.sizeDelta.y < 100)
        {
            aim_rect.sizeDelta = new Vector2(aim_rect.sizeDelta.x, 100);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        _set_scale();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
