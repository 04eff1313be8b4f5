using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// The start of the game. It does the engine's part: loads the scene named by the first argument
/// (StartMenu when none), runs the frames, reads typed commands and prints the screen after each:
///   tap NAME                  one finger on the named object for a frame
///   pinch FACTOR              two fingers spread (or close) by that factor
///   click TYPE.METHOD [ARG]   what a UI button does: that method of the scene's TYPE component
///   wait SECONDS              lets the game run that long
/// </summary>
public static class Program
{
    private const float Frame = 0.02f;

    public static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "StartMenu");
        Engine.Run(0.1f, Frame);
        Console.Write(Screen.Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("! " + e.Message);
            }
            Console.Write(Screen.Show());
        }
    }

    public static void Run(string[] words)
    {
        switch (words[0])
        {
            case "tap":
                Vector3 position = Object.FindObjectsOfType<Transform>().First(t => t.name == words[1]).position;
                Input.SetTouches(new Touch { position = position, phase = TouchPhase.Began });
                Engine.Run(0.1f, Frame);
                break;
            case "pinch":
                Pinch(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "click":
                Click(words[1], words.Length > 2 ? words[2] : null);
                Engine.Run(0.1f, Frame);
                break;
            case "wait":
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture), Frame);
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    public static void Pinch(float factor)
    {
        Input.SetTouches(new Touch { position = new Vector2(-1f, 0f), phase = TouchPhase.Began }, new Touch { position = new Vector2(1f, 0f), phase = TouchPhase.Began });
        Engine.Step(Frame);
        Input.SetTouches(new Touch { position = new Vector2(-factor, 0f), phase = TouchPhase.Moved }, new Touch { position = new Vector2(factor, 0f), phase = TouchPhase.Moved });
        Engine.Step(Frame);
        Engine.Step(Frame);
    }

    // The scene's component of that type gets the call, with the argument as a bool, a number or
    // a word.
    public static void Click(string typeAndMethod, string argument)
    {
        string[] parts = typeAndMethod.Split('.');
        MonoBehaviour target = Object.FindObjectsOfType<MonoBehaviour>().First(b => b.GetType().Name == parts[0]);
        MethodInfo method = target.GetType().GetMethods().First(m => m.Name == parts[1] && m.GetParameters().Length <= 1);
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = parameters.Length == 0 ? null : new[] { argument == null ? parameters[0].DefaultValue
            : parameters[0].ParameterType.IsEnum ? Enum.Parse(parameters[0].ParameterType, argument)
            : Convert.ChangeType(argument, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
        method.Invoke(target, values);
    }
}
