using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The console host: does the engine's part of a player for the game's scenes. It loads
/// "Preloader", then reads one command a line, standing in for the player's clicks, and runs one
/// frame after each, until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Scenes.Register();
        SceneManager.LoadScene("Preloader");
        Engine.Frame();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }
    }

    /// <summary>
    /// Runs one command (wait SECONDS, show, prefs or Type.Member [value]), then one frame.
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string value = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "wait":
                Engine.Wait(float.Parse(value, CultureInfo.InvariantCulture));
                break;
            case "show":
                foreach (GameObject root in Engine.roots)
                {
                    Show(root, 0);
                }
                break;
            case "prefs":
                foreach (var pair in PlayerPrefs.saved)
                {
                    Console.WriteLine(pair.Key + " = " + pair.Value);
                }
                break;
            case "":
                break;
            default:
                Click(words[0], value);
                break;
        }
        Engine.Frame();
    }

    /// <summary>
    /// What a button wired in the editor does: calls a public method of the first active component
    /// of that type, or else of the object of that name, or sets a public field.
    /// </summary>
    static void Click(string command, string value)
    {
        string[] parts = command.Split('.', 2);
        Type type = typeof(GameManager).Assembly.GetTypes().Concat(typeof(Component).Assembly.GetTypes())
            .FirstOrDefault(t => t.Name == parts[0] && typeof(Component).IsAssignableFrom(t));
        object target = type == null ? null : Engine.All().Where(go => go.activeInHierarchy)
            .Select(go => go.GetComponent(type)).FirstOrDefault(component => component != null);
        target ??= Find(parts[0]);
        if (target == null || parts.Length < 2)
        {
            Console.WriteLine("No active " + parts[0] + " and no object of that name");
            return;
        }
        MethodInfo method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[1]);
        FieldInfo field = target.GetType().GetField(parts[1]);
        if (method != null)
        {
            object[] args = method.GetParameters().Select(p => Parse(value, p.ParameterType)).ToArray();
            object result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            if (result is IEnumerator routine)
            {
                ((MonoBehaviour)target).StartCoroutine(routine);
            }
        }
        else if (field != null)
        {
            field.SetValue(target, Parse(value, field.FieldType));
        }
        else
        {
            Console.WriteLine("No member " + parts[1] + " on " + parts[0]);
        }
    }

    static object Parse(string value, Type type)
    {
        return type == typeof(GameObject) ? Find(value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// An object of the loaded scenes by name, active or not.
    /// </summary>
    public static GameObject Find(string name)
    {
        return Engine.All().FirstOrDefault(go => go.name == name);
    }

    static void Show(GameObject go, int depth)
    {
        if (!go.activeSelf)
        {
            return;
        }
        string line = new string(' ', 2 * depth) + go.name
            + Value(go.GetComponent<Text>(), text => " text=\"" + text.text + "\"")
            + Value(go.GetComponent<InputField>(), input => " input=\"" + input.text + "\"")
            + Value(go.GetComponent<Image>(), image => " fill=" + image.fillAmount.ToString(CultureInfo.InvariantCulture))
            + Value(go.GetComponent<Button>(), button => " interactable=" + button.interactable)
            + Value(go.GetComponent<Toggle>(), toggle => " on=" + toggle.isOn)
            + Value(go.GetComponent<AudioSource>(), audio => " mute=" + audio.mute)
            + Value(go.GetComponent<Renderer>(), renderer => " offset=" + renderer.material.GetTextureOffset("_MainTex"));
        if (!go.transform.position.Equals(default(Vector3)))
        {
            line += " position=" + go.transform.position;
        }
        if (!go.transform.eulerAngles.Equals(default(Vector3)))
        {
            line += " rotation=" + go.transform.eulerAngles;
        }
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Show(go.transform.GetChild(i).gameObject, depth + 1);
        }
    }

    static string Value<T>(T component, Func<T, string> describe) where T : Component
    {
        return component == null ? "" : describe(component);
    }
}
