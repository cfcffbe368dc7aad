/*
 * Unity 引擎的替身（stand-in for the Unity engine）：对象、游戏物体、组件、变换。
 * 只有脚本调用到的成员；行为照 Unity 的做法，尽量朴素。
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;
        public virtual string name { get { return _name; } set { _name = value; } }

        //被销毁的物体与 null 相等，与 Unity 一致
        public static bool operator ==(Object a, Object b)
        {
            bool a_null = a is null || a.destroyed, b_null = b is null || b.destroyed;
            if (a_null || b_null) return a_null && b_null;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Instantiate(original, parent, false);
        }
        //复制整个层级，组件的序列化字段一并复制，指向层级内部的引用改指复制体
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = _clone_tree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Behaviour from) _copy_fields(from, (Behaviour)pair.Value, map);
            }
            copy.transform.SetParent(parent, worldPositionStays);
            Engine.Wake(copy);
            return (T)map[original];
        }
        static GameObject _clone_tree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            RectTransform from = (RectTransform)source.transform, to = (RectTransform)copy.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.localEulerAngles = from.localEulerAngles;
            to.sizeDelta = from.sizeDelta;
            foreach (Component component in source.components)
            {
                if (component is Transform) continue;
                var added = (Component)Activator.CreateInstance(component.GetType(), true);
                copy._add(added);
                map[component] = added;
            }
            foreach (Transform child in source.transform)
            {
                _clone_tree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }
        //脚本只复制公开（序列化的）字段，引擎自带组件复制全部字段
        static void _copy_fields(Behaviour from, Behaviour to, Dictionary<Object, Object> map)
        {
            to.enabled = from.enabled;
            for (Type type = from.GetType(); type != typeof(Behaviour) && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                bool engine_type = type.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields marked as serialized are skipped for scripts here, while
                    // Unity copies them too.
                    if (engine_type || field.IsPublic)
                    {
                        field.SetValue(to, _remap(field.GetValue(from), map));
                    }
                }
            }
        }
        static object _remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object unity_object)
            {
                return map.TryGetValue(unity_object, out Object copy) ? copy : unity_object;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(_remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(_remap(item, map));
                return copy;
            }
            return value;
        }

        //销毁推迟到本帧结束
        public static void Destroy(Object obj)
        {
            Engine.to_destroy.Add(obj);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool asset;  //预制体资源：不在场景中，没有生命周期
        internal bool kept;   //切换场景时保留
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, which the casts in cloning depend on; Unity
            // gives ordinary objects a plain Transform.
            transform = new RectTransform();
            _add(transform);
            Engine.objects.Add(this);
        }
        internal void _add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is Behaviour behaviour) Engine.behaviours.Add(behaviour);
        }
        internal bool _is_asset { get { return transform.root.gameObject.asset; } }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Wake(this);
        }
        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found) return found;
            }
            return default;
        }
        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T one) found.Add(one);
            }
            return found.ToArray();
        }
        //为示例搭建场景：像 Unity 的序列化那样给公开的 List、数组、可序列化类字段空值
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type type = field.FieldType;
                if (field.GetValue(component) != null || typeof(Object).IsAssignableFrom(type)) continue;
                if (type == typeof(string)) field.SetValue(component, "");
                else if (type.IsArray) field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsClass && (type.IsDefined(typeof(SerializableAttribute)) || type.IsGenericType) && type.GetConstructor(Type.EmptyTypes) != null)
                    field.SetValue(component, Activator.CreateInstance(type));
            }
            _add(component);
            if (!Engine.loading && component is Behaviour behaviour) Engine.Wake(behaviour);
            return component;
        }
        //按名字找一个激活的物体
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
            {
                // Compares the whole name only; Unity's Find also treats a name containing '/' as
                // a path through the hierarchy.
                if (!go.destroyed && !go._is_asset && go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        //在物体的每个组件上调用该名字的方法
        public void SendMessage(string methodName)
        {
            foreach (Component component in gameObject.components.ToArray())
            {
                if (component is Behaviour behaviour) Engine.Call(behaviour, methodName);
            }
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so turning it on or off calls no OnEnable or OnDisable, unlike Unity's
        /// enabled property.
        /// </summary>
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invoke_call { target = this, method = methodName, due = Time.time + time, repeat = -1 });
        }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invoke_call { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }
        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(call => call.target == this && call.method == methodName);
        }
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Resume(coroutine);
            return coroutine;
        }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = Engine.Find_method(GetType(), methodName, 1);
            // No method name is stored for this start, so StopCoroutine with that name won't stop
            // it, while Unity does stop it.
            return StartCoroutine((IEnumerator)method.Invoke(this, new[] { value }));
        }
        public Coroutine StartCoroutine(string methodName)
        {
            Coroutine coroutine = StartCoroutine((IEnumerator)Engine.Find_method(GetType(), methodName, 0).Invoke(this, null));
            coroutine.method = methodName;
            return coroutine;
        }
        public void StopCoroutine(string methodName)
        {
            Engine.coroutines.RemoveAll(coroutine => coroutine.owner == this && coroutine.method == methodName);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal object waiting;
        internal float resume_time;
        internal int frame;
    }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;

        public Vector3 position
        {
            // Only adds up parent positions and ignores parent rotation and scale, which Unity's
            // position takes into account.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }
        //像 Unity 一样，改父物体时保持世界坐标
        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }
        public void SetParent(Transform value, bool worldPositionStays)
        {
            Vector3 world = position;
            if (_parent != null) _parent.children.Remove(this);
            _parent = value;
            if (value != null) value.children.Add(this);
            if (worldPositionStays) position = world;
        }
        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public void SetSiblingIndex(int index)
        {
            if (_parent == null) return;
            _parent.children.Remove(this);
            _parent.children.Insert(Math.Min(index, _parent.children.Count), this);
        }
        //路径按名字逐级查找；以 "/" 开头时从场景的根物体找起
        public Transform Find(string path)
        {
            Transform current = this;
            if (path.StartsWith("/"))
            {
                string[] parts = path.Substring(1).Split(new[] { '/' }, 2);
                current = null;
                foreach (GameObject go in Engine.objects)
                {
                    if (!go.destroyed && go.transform._parent == null && !go.asset && go.name == parts[0]) { current = go.transform; break; }
                }
                if (current == null || parts.Length == 1) return current;
                path = parts[1];
            }
            foreach (string part in path.Split('/'))
            {
                current = current.children.Find(child => child.name == part);
                if (current == null) return null;
            }
            return current;
        }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// Always centred on the pivot and sized by sizeDelta alone; Unity's rect also depends on
        /// anchors and pivot.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    /// <summary>
    /// Takes the type and does nothing with it; Unity adds the required component when the script
    /// is added.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
