/*
 * Unity 引擎的替身（stand-in for the Unity engine）：帧循环。
 * 示例用它注册场景、运行帧、设置输入；脚本的生命周期、Invoke、协程、延迟销毁、切换场景都在这里。
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invoke_call { public MonoBehaviour target; public string method; public float due, repeat; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Behaviour> behaviours = new List<Behaviour>();
        internal static List<Object> to_destroy = new List<Object>();
        internal static List<Invoke_call> invokes = new List<Invoke_call>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool loading;
        internal static string scene_to_load, active_scene;
        static float fixed_time;
        static int frame;
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        //场景名 -> 按场景文件搭建物体的方法
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        //脚本抛出的异常个数（Unity 记入日志后继续运行）
        public static int Exceptions;

        //场景中现存的物体
        public static IEnumerable<GameObject> Objects
        {
            get { return objects.Where(go => !go.destroyed && !go._is_asset).ToArray(); }
        }
        //预制体：不在场景里，只用来 Instantiate
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.asset = true;
            return go;
        }
        //按下一个键，持续下一帧
        public static void Key(KeyCode key)
        {
            Input.keys_down.Add(key);
        }
        public static void Run(float seconds)
        {
            for (float t = 0.0001f; t < seconds; t += Time.fixedDeltaTime) Step();
        }
        public static void Step()
        {
            frame++;
            // Each Step here lasts exactly fixedDeltaTime of game time, whatever the wall-clock
            // time, so every frame runs one FixedUpdate. In Unity, frame times vary and a frame
            // can run zero or several FixedUpdates.
            Time.deltaTime = Time.fixedDeltaTime;
            Time.time += Time.deltaTime;
            foreach (Behaviour behaviour in behaviours.ToArray())
            {
                if (_running(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            fixed_time += Time.deltaTime;
            while (fixed_time >= Time.fixedDeltaTime - 0.0001f)
            {
                fixed_time -= Time.fixedDeltaTime;
                _send_all("FixedUpdate");
            }
            // Only FixedUpdate and Update are sent; this stub has no LateUpdate pass, which Unity
            // runs after Update.
            _send_all("Update");
            foreach (Invoke_call call in invokes.Where(c => c.due <= Time.time + 0.0001f).OrderBy(c => c.due).ToArray())
            {
                if (!invokes.Contains(call)) continue;
                if (call.target.destroyed) { invokes.Remove(call); continue; }
                if (call.repeat < 0) invokes.Remove(call);
                else call.due += call.repeat;
                Call(call.target, call.method);
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy) coroutines.Remove(coroutine);
                else if (_ready(coroutine)) Resume(coroutine);
            }
            _end_of_frame();
            Input.keys_down.Clear();
        }
        //清空场景，从头开始（示例启动与测试用）
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) _destroy_now(go);
            objects.Clear();
            behaviours.Clear();
            to_destroy.Clear();
            invokes.Clear();
            coroutines.Clear();
            scene_to_load = active_scene = null;
            Time.time = fixed_time = 0;
            Input.keys_down.Clear();
            Input.mousePosition = new Vector3();
        }

        static bool _running(Behaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.awoken && behaviour.gameObject.activeInHierarchy;
        }
        static void _send_all(string message)
        {
            foreach (Behaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.started && _running(behaviour)) Call(behaviour, message);
            }
        }
        static bool _ready(Coroutine coroutine)
        {
            if (coroutine.waiting is WaitForSeconds) return Time.time >= coroutine.resume_time;
            if (coroutine.waiting is WWW www) return www.isDone;
            return coroutine.frame < frame;
        }
        internal static void Resume(Coroutine coroutine)
        {
            bool more = false;
            try { more = coroutine.routine.MoveNext(); }
            catch (Exception e)
            {
                Exceptions++;
                Console.Error.WriteLine(e);
            }
            if (!more)
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.frame = frame;
            coroutine.waiting = coroutine.routine.Current;
            if (coroutine.waiting is WaitForSeconds wait) coroutine.resume_time = Time.time + wait.seconds;
        }

        //物体激活时唤醒（Awake）其上尚未唤醒的脚本
        internal static void Wake(GameObject go)
        {
            if (loading || go._is_asset || !go.activeInHierarchy) return;
            foreach (Component component in go.components.ToArray())
            {
                if (component is Behaviour behaviour) Wake(behaviour);
            }
            foreach (Transform child in go.transform) Wake(child.gameObject);
        }
        internal static void Wake(Behaviour behaviour)
        {
            if (behaviour.awoken || loading || behaviour.gameObject._is_asset || !behaviour.gameObject.activeInHierarchy) return;
            behaviour.awoken = true;
            Call(behaviour, "Awake");
        }

        internal static MethodInfo Find_method(Type type, string name, int parameter_count)
        {
            if (methods.TryGetValue((type, name, parameter_count), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameter_count);
            }
            return methods[(type, name, parameter_count)] = found;
        }
        //按名字调用脚本的方法；参数按方法的参数类型转换。异常像 Unity 一样记入日志
        public static bool Call(Behaviour target, string name, params object[] args)
        {
            MethodInfo method = Find_method(target.GetType(), name, args.Length);
            if (method == null) return false;
            ParameterInfo[] parameters = method.GetParameters();
            for (int i = 0; i < args.Length; i++)
            {
                Type type = parameters[i].ParameterType;
                if (args[i] is string text && type != typeof(string))
                    args[i] = type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
            }
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Exceptions++;
                Console.Error.WriteLine(e.InnerException);
            }
            return true;
        }

        static void _end_of_frame()
        {
            while (to_destroy.Count > 0)
            {
                Object[] list = to_destroy.ToArray();
                to_destroy.Clear();
                foreach (Object obj in list) _destroy_now(obj);
            }
            if (scene_to_load != null)
            {
                string name = scene_to_load;
                scene_to_load = null;
                if (!Scenes.ContainsKey(name))
                {
                    Debug.Log("Scene '" + name + "' couldn't be loaded");
                    return;
                }
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.transform.parent == null && !go.asset && !go.kept) _destroy_now(go);
                }
                active_scene = name;
                loading = true;
                // Scenes come from builder methods here, not from scene assets, and each is built
                // in full within this frame's end step.
                try { Scenes[name](); }
                finally { loading = false; }
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.transform.parent == null) Wake(go);
                }
            }
            objects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(behaviour => behaviour.destroyed);
        }
        static void _destroy_now(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform) _destroy_now(child.gameObject);
                foreach (Component component in go.components.ToArray()) _destroy_now(component);
                go.transform.SetParent(null, false);
            }
            else if (obj is Behaviour behaviour)
            {
                if (behaviour.awoken) Call(behaviour, "OnDestroy");
                behaviour.gameObject.components.Remove(behaviour);
            }
            obj.destroyed = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        //在本帧结束时切换
        public static void LoadScene(string sceneName)
        {
            Engine.scene_to_load = sceneName;
        }
        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.active_scene };
        }
    }
    public struct Scene
    {
        public string name { get; internal set; }
    }
}

//脚本引用了这两个命名空间，但没有用到其中任何类型
namespace UnityEngine.EventSystems { internal static class Namespace_marker { } }
namespace UnityEngine.Events { internal static class Namespace_marker { } }
