/*
 * Keeps an Android app in sticky immersive full screen through the Unity player's current
 * activity. Start gets the window's decor view through Java calls and reapplies the flags every 4
 * s. Focus regain also reapplies them. Each step writes to current and appends to all, and Update
 * copies both into the two Text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideAndroidButtons : MonoBehaviour
{
    public Text Text_outputnew;
    public Text Text_outputold;
    public string current;
    public string all;
    private const int SYSTEM_UI_FLAG_IMMERSIVE_STICKY = 0x00001000;
    private const int SYSTEM_UI_FLAG_HIDE_NAVIGATION = 0x00000002;
    private const int SYSTEM_UI_FLAG_FULLSCREEN = 0x00000004;

    /// <summary>
    /// Set in Start and used by every later call, so Start must succeed before the repeating call
    /// or focus events run.
    /// </summary>
    private AndroidJavaObject decorView;

    int index;

    void Awake()
    {
        Text_outputold = transform.Find("/Canvas_o/Text_old").GetComponent<Text>();
        Text_outputnew = transform.Find("/Canvas_o/Text_new").GetComponent<Text>();
    }
    // Use this for initialization
    void Start()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        current = "已经  AndroidJavaClass jc = new AndroidJavaClass(com.unity3d.player.UnityPlayer); ";
        all += current + "\n";

        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        current = "已经  AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>(currentActivity);";
        all += current + "\n";

        AndroidJavaObject window = activity.Call<AndroidJavaObject>("getWindow");
        current = "已经  AndroidJavaObject window = activity.Call<AndroidJavaObject>(getWindow);";
        all += current + "\n";

        decorView = window.Call<AndroidJavaObject>("getDecorView");
        current = "已经   decorView = window.Call<AndroidJavaObject>(getDecorView);";
        all += current + "\n";

        InvokeRepeating("TurnImmersiveModeOn", 0, 4f);
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            TurnImmersiveModeOn();
        }
    }

    void TurnImmersiveModeOn()
    {
        current = "准备   decorView.Call(setSystemUiVisibility, SYSTEM_UI_FLAG_FULLSCREEN | SYSTEM_UI_FLAG_HIDE_NAVIGATION | SYSTEM_UI_FLAG_IMMERSIVE_STICKY);";
        all += current + "\n";
        // The three flags are combined with bitwise OR into a single visibility value.
        decorView.Call("setSystemUiVisibility", SYSTEM_UI_FLAG_FULLSCREEN | SYSTEM_UI_FLAG_HIDE_NAVIGATION | SYSTEM_UI_FLAG_IMMERSIVE_STICKY);
        current = "已经   decorView.Call(setSystemUiVisibility, SYSTEM_UI_FLAG_FULLSCREEN | SYSTEM_UI_FLAG_HIDE_NAVIGATION | SYSTEM_UI_FLAG_IMMERSIVE_STICKY);";
        all += current + "\n";
        index++;
        if (index > 3)
        {
            index = 0;
        }
    }
    void OnDestroy()
    {
        decorView.Dispose();
        current = "已经   decorView.Dispose();";
        all += current + "\n";
    }

    private void Update()
    {
        Text_outputnew.text = current;
        Text_outputold.text = all;
    }
}
