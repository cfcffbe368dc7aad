/*
 * Unity 引擎的替身（stand-in for the Unity engine）：资源、贴图、精灵、声音、动画机、等待、下载、安卓接口。
 * 声音与安卓是设备的替身：只记下被要求的事，好让示例显示出来。
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Resources
    {
        //从程序旁的 Resources 目录读 <path>.png；没有则为 null。贴图以路径为名，好看出是哪种风格
        public static T Load<T>(string path) where T : Object
        {
            // This stub reads only <path>.png beside the program and always yields a Texture2D, so
            // Load<Sprite> gives null here. Unity loads any asset type from the built Resources
            // folders.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!File.Exists(file)) return null;
            Texture2D texture = Texture2D._from_image(File.ReadAllBytes(file));
            texture.name = path;
            return texture as T;
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
        //宽高取自 PNG 的 IHDR 块，或 JPEG 的帧起始段（SOF0-SOF15，C4、C8、CC 不是）
        internal static Texture2D _from_image(byte[] bytes)
        {
            var texture = new Texture2D();
            if (bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
            {
                texture.width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
                texture.height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
            }
            else if (bytes.Length > 1 && bytes[0] == 0xFF && bytes[1] == 0xD8)
            {
                //逐段跳过：每段以 FF、标记、两字节的段长开头
                for (int i = 2; i + 8 < bytes.Length && bytes[i] == 0xFF; i += 2 + (bytes[i + 2] << 8 | bytes[i + 3]))
                {
                    int marker = bytes[i + 1];
                    if (marker < 0xC0 || marker > 0xCF || marker == 0xC4 || marker == 0xC8 || marker == 0xCC) continue;
                    texture.height = bytes[i + 5] << 8 | bytes[i + 6];
                    texture.width = bytes[i + 7] << 8 | bytes[i + 8];
                    break;
                }
            }
            return texture;
        }
    }

    public enum SpriteMeshType { Tight }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // rect, pivot and the other arguments are ignored here; Unity uses them to cut the
            // sprite from the texture and place it.
            return new Sprite { texture = texture, name = texture.name };
        }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            return Create(texture, rect, pivot);
        }
    }

    public sealed class Font : Object { }
    public sealed class AudioClip : Object { }
    public sealed class AssetBundle : Object { }

    //不出声，只记下是否在播放
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public int play_count;
        /// <summary>
        /// Play here only sets isPlaying, which stays true until Stop. In Unity it turns false when
        /// the clip ends, and no sound is made here.
        /// </summary>
        public void Play() { isPlaying = true; play_count++; }
        public void Stop() { isPlaying = false; }
    }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    //记下参数；唯一的状态开始时通知其 StateMachineBehaviour，过了 state_length 秒结束时再通知
    public sealed class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        public StateMachineBehaviour[] state_behaviours = new StateMachineBehaviour[0];
        public float state_length;
        float state_start = -1;
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        void Update()
        {
            if (state_behaviours.Length == 0 || float.IsNaN(state_start)) return;
            if (state_start < 0)
            {
                state_start = Time.time;
                foreach (StateMachineBehaviour behaviour in state_behaviours) behaviour.OnStateEnter(this, new AnimatorStateInfo(), 0);
            }
            else if (Time.time - state_start >= state_length)
            {
                state_start = float.NaN;
                foreach (StateMachineBehaviour behaviour in state_behaviours) behaviour.OnStateExit(this, new AnimatorStateInfo(), 0);
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    //真的用 HTTP GET 下载
    public sealed class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<byte[]> download;
        public WWW(string url) { download = client.GetByteArrayAsync(url); }
        public bool isDone { get { return download.IsCompleted; } }
        public string error { get { return download.IsCompletedSuccessfully ? null : download.Exception?.InnerException?.Message ?? "not done"; } }
        public Texture2D texture { get { return Texture2D._from_image(download.Result); } }
        public void Dispose() { }
    }

    //安卓接口的替身：记下每个调用，返回代表结果的对象
    public class AndroidJavaObject : IDisposable
    {
        public static List<string> calls = new List<string>();
        readonly string path;
        public AndroidJavaObject(string path) { this.path = path; }
        public T GetStatic<T>(string fieldName)
        {
            calls.Add(path + "." + fieldName);
            return (T)(object)new AndroidJavaObject(path + "." + fieldName);
        }
        public T Call<T>(string methodName, params object[] args)
        {
            // Calls are only recorded in this stub; nothing runs on Java, unlike Unity on Android.
            calls.Add(path + "." + methodName + "(" + string.Join(", ", args) + ")");
            return (T)(object)new AndroidJavaObject(path + "." + methodName + "()");
        }
        public void Call(string methodName, params object[] args)
        {
            calls.Add(path + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
        public void Dispose() { calls.Add(path + ".Dispose()"); }
    }

    public sealed class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
