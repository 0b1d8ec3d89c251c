using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene as the program does, from an empty profile, and sends it the program's input lines.
static class Play
{
    public static void Scene(string name, Action setProfile = null)
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        Input.touches.Clear();
        Input.acceleration = Vector3.zero;
        Time.timeScale = 1;
        MApplication.instance.currentLevel = 0;
        if (setProfile != null) setProfile();
        if (name != null) Host.Load(name);
    }

    public static bool Run(params string[] lines)
    {
        return lines.All(Host.Command);
    }

    // What the lines print.
    public static string Output(params string[] lines)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        Run(lines);
        Console.SetOut(console);
        return output.ToString();
    }

    public static T Get<T>(string name) where T : Component
    {
        return Host.Find(name).GetComponent<T>();
    }

    public static bool Active(string name)
    {
        return Host.Find(name).activeInHierarchy;
    }

    public static GameObject[] All(string name)
    {
        return Engine.objects.Where(o => o.name == name).ToArray();
    }

    // The angle in degrees of a rotation about Z alone.
    public static float AngleZ(Transform t)
    {
        return 2 * Mathf.Atan(t.rotation.z / t.rotation.w) * 180 / Mathf.PI;
    }
}
