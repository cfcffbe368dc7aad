/*
 * Runs once in Awake and needs an Image on the same object, otherwise the assignment throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class Alpha_click_set : MonoBehaviour
{
    void Awake()
    {
        /*定义：
         alphaHitTestMinimumThreshold：设定了一个透明度阈值，
         图片中alpha低于这个阈值的区域不接受点击
        */
        gameObject.GetComponent<Image>().alphaHitTestMinimumThreshold = 0.5f;
    }
}
