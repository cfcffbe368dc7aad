/*
 * Drives the game from console lines. Main starts the Splash scene in the mode named by the first
 * argument, or in Traditional when there is none. It then passes each line to _command and prints
 * the result, until input ends or a line reads quit. _start resets the engine, poses as an Android
 * device, sets the mode on Game_manager and queues Splash for the first frame. _command turns a
 * line into one of these actions: a direct hex call, a message or field set on an object, mouse or
 * key input, elapsed time, or a text picture of the screen built by _show.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 示例的主体：启动场景，把玩家一行一行的命令交给场景，打印屏幕上显示的内容（渲染器的替身）
/// </summary>
public static class Example_game
{
    public static void Main(string[] args)
    {
        // Enum.Parse is case-sensitive and also accepts numbers, so both Challenge and 1 choose
        // Challenge; an unknown name throws before any scene starts.
        _start(args.Length > 0 ? (Game_mode)Enum.Parse(typeof(Game_mode), args[0]) : Game_mode.Traditional);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.Write(_command(line));
        }
    }

    public static void _start(Game_mode mode)
    {
        Engine.Reset();
        //示例扮演安卓设备
        Application.platform = RuntimePlatform.Android;
        //代替主菜单所做的模式选择
        Game_manager.Game_Mode_this = mode;
        Example_scenes._register();
        // LoadScene only records the name. The Step below builds Splash at its end of frame and
        // awakes it there, so Splash scripts get Start on the following Step. This works only
        // because _register has already put Splash into Engine.Scenes.
        SceneManager.LoadScene("Splash");
        Engine.Step();
    }

    //执行一行命令，返回要打印的内容
    public static string _command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            case "tap":
                // The hex's method is called directly, outside any frame, so whatever scripts do
                // afterwards shows only after a later wait or key. A missing or bad index, or no
                // stage object, throws out of Main.
                _stage().Hex_Datas_Stage[int.Parse(words[1])].Hex_Element_this._send_up_hex_data();
                return "";
            case "send":
                return _send(words[1], words[2], words.Skip(3).ToArray());
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                return "";
            case "key":
                Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                // Engine.Key queues the key and this Step lets that frame's scripts see it; Step
                // clears the queue at its end, so the key is down for exactly one frame.
                Engine.Step();
                return "";
            case "wait":
                // Run steps while a counter starting at 0.0001 stays below the given seconds,
                // adding fixedDeltaTime each time. With a step of 0.02, wait 1 runs 50 frames and
                // wait 0 runs none.
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return "";
            case "show":
                return _show();
        }
        return "unknown command: " + words[0] + "\n";
    }

    static Play_stage_control _stage()
    {
        GameObject go = GameObject.Find("Play_stage_control");
        return go == null ? null : go.GetComponent<Play_stage_control>();
    }

    //像 Unity 的持久监听那样调用物体上的方法；没有这个方法时设置同名的字段或属性（如 Dropdown 的 value）
    static string _send(string object_name, string member, string[] args)
    {
        // hex/N resolves through the stage's list to hex N's object, the same index that tap and
        // show use.
        GameObject go = object_name.StartsWith("hex/") ? _stage().Hex_Datas_Stage[int.Parse(object_name.Substring(4))].Hex_Element_this.gameObject : GameObject.Find(object_name);
        if (go == null) return "no active object " + object_name + "\n";
        bool called = false;
        foreach (Behaviour behaviour in go.GetComponents<Behaviour>())
        {
            // Every Behaviour with a method of that name and argument count is called, not just
            // the first. Each gets a fresh array because Engine.Call overwrites string arguments
            // with converted values.
            called |= Engine.Call(behaviour, member, args.Cast<object>().ToArray());
        }
        if (called) return "";
        // Reached only when no method matched. The first Behaviour with a public field or property
        // of that name takes the single argument, and a field wins over a property.
        foreach (Behaviour behaviour in go.GetComponents<Behaviour>())
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
            FieldInfo field = behaviour.GetType().GetField(member, flags);
            PropertyInfo property = behaviour.GetType().GetProperty(member, flags);
            Type type = field != null ? field.FieldType : property != null ? property.PropertyType : null;
            if (type == null || args.Length != 1) continue;
            // Enums parse by name; other types go through Convert with invariant culture, so 2
            // given for an int field becomes 2.
            object value = type.IsEnum ? Enum.Parse(type, args[0]) : Convert.ChangeType(args[0], type, CultureInfo.InvariantCulture);
            if (field != null) field.SetValue(behaviour, value);
            else property.SetValue(behaviour, value);
            return "";
        }
        return "no " + member + " on " + object_name + "\n";
    }

    static string _sprite_name(Sprite sprite)
    {
        // Sprite.Create names a sprite after its texture, which Resources.Load names after its
        // load path, so this prints that path without the texture2d_group/ prefix.
        return sprite == null ? "none" : sprite.name.Replace("texture2d_group/", "");
    }

    //物体及其子物体，按层级的次序：父物体在前，子物体按兄弟次序
    static IEnumerable<GameObject> _hierarchy(Transform parent)
    {
        // Pre-order: P with children A (whose child is A1) and B yields P, A, A1, B. Inactive
        // objects are included here and filtered by the caller.
        return new[] { parent.gameObject }.Concat(parent.Cast<Transform>().SelectMany(_hierarchy));
    }

    //屏幕上显示的内容
    static string _show()
    {
        var screen = new StringBuilder();
        screen.AppendLine("scene " + SceneManager.GetActiveScene().name + ", time " + Time.time.ToString("f2", CultureInfo.InvariantCulture) + " s");
        GameObject[] shown = Engine.Objects.Where(go => go.transform.parent == null).SelectMany(go => _hierarchy(go.transform)).Where(go => go.activeInHierarchy).ToArray();
        foreach (Text label in shown.Select(go => go.GetComponent<Text>()).Where(label => label != null && label.enabled))
        {
            string parent = label.transform.parent == null ? "" : label.transform.parent.name + "/";
            string font = label.font == null ? "" : " [" + label.font.name + "]";
            screen.AppendLine("text " + parent + label.name + font + ": " + label.text.Replace("\n", " | "));
        }
        Play_stage_control stage = _stage();
        // Hexes come from the stage's list, not from shown, so inactive ones are listed too and
        // marked hidden; without a stage there are no hex lines.
        for (int i = 0; stage != null && i < stage.Hex_Datas_Stage.Count; i++)
        {
            Hex_element hex = stage.Hex_Datas_Stage[i].Hex_Element_this;
            string hidden = hex.gameObject.activeInHierarchy ? "" : " hidden";
            screen.AppendLine("hex " + i + " row " + stage.Hex_Datas_Stage[i].row_num + " " + _sprite_name(hex.GetComponent<Image>().sprite) + " at " + hex.transform.position + hidden);
        }
        foreach (Image image in shown.Where(go => go.GetComponent<Texture_setter>() != null).Select(go => go.GetComponent<Image>()))
        {
            screen.AppendLine("image " + image.name + " " + _sprite_name(image.sprite));
        }
        // A panel that has an Image counts as open only while that Image is enabled. The hex
        // menu's Image starts disabled, so the menu is not listed until it is enabled.
        var open = Example_scenes.Panels.Where(go => go != null && go.activeInHierarchy && (go.GetComponent<Image>() == null || go.GetComponent<Image>().enabled));
        screen.AppendLine("open: " + string.Join(", ", open.Select(go => go.name)));
        foreach (Animator animator in shown.Select(go => go.GetComponent<Animator>()).Where(animator => animator != null))
        {
            screen.AppendLine("animator " + animator.name + ": " + string.Join(", ", animator.parameters.Select(pair => pair.Key + "=" + pair.Value)));
        }
        foreach (AudioSource audio in shown.Select(go => go.GetComponent<AudioSource>()).Where(audio => audio != null))
        {
            screen.AppendLine("audio " + audio.name + (audio.isPlaying ? " playing" : " stopped") + ", played " + audio.play_count);
        }
        foreach (Boom_behv bomb in shown.Select(go => go.GetComponent<Boom_behv>()).Where(bomb => bomb != null))
        {
            screen.AppendLine("bomb at " + bomb.transform.position);
        }
        foreach (Dismantle_element bar in shown.Select(go => go.GetComponent<Dismantle_element>()).Where(bar => bar != null))
        {
            // Positions print rounded to whole units; the tolerance is half of Mid's height, so a
            // Mid 200 high prints +-100.
            screen.AppendLine("bar " + bar.name + " handle " + bar.Handle.localPosition.y.ToString("f0") + ", mid " + bar.Mid.localPosition.y.ToString("f0") + " +-" + bar.Mid.rect.height / 2);
        }
        foreach (GameObject go in Example_scenes.Layouts.Where(go => go != null && go.activeInHierarchy))
        {
            screen.AppendLine("layout " + go.name + " at " + go.transform.localPosition + " size " + go.GetComponent<RectTransform>().sizeDelta + " turned " + go.transform.localEulerAngles.z.ToString("f0"));
        }
        screen.AppendLine("status bar: dimmed " + AndroidStatusBar.dimmed + ", " + AndroidStatusBar.statusBarState);
        return screen.ToString();
    }
}
