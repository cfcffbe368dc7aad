/*
 * Downloads one image at startup with a WWW coroutine and shows it on Image_this as a sprite
 * covering the whole texture. Start launches the coroutine by its name as a string, so renaming
 * GetImage breaks it without a compile error. A download error leaves the Image unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _Test_ : MonoBehaviour
{
    /// <summary>
    /// 显示下载图片的Image
    /// </summary>
    public Image Image_this;
    /// <summary>
    /// 协程下载从网上下载图片的方法
    /// </summary>
    /// <param name="url">下载链接</param>
    private IEnumerator GetImage(string url)
    {
        //通过WWW访问链接
        WWW www = new WWW(url);
        //等待下载完成
        yield return www;
        //如果没有报错
        if (string.IsNullOrEmpty(www.error))
        {

            // Read only after the yield, when the request has finished.
            Texture2D Texture = www.texture;
            //拿到纹理，将纹理转换为Sprite，并赋给当前Image
            //Sprite.Create(x,y,z) x为纹理，y为纹理呈现区域，z为中心点
            Sprite Sprite = Sprite.Create(Texture, new Rect(0, 0, Texture.width, Texture.height), new Vector2(0, 0));
            //当前Image的Sprite=上述Sprite
            Image_this.sprite = Sprite;           
        }
        www.Dispose();
    }
    /// <summary>
    /// 通过协程调用一个函数来给Image纹理赋图片，实现异步加载
    /// </summary>
    void Start()
    {
        // 开启一个协程，该协程执行GetImage函数，里面传入的是url
        StartCoroutine("GetImage", "https://images.example/post/sample.jpg");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
