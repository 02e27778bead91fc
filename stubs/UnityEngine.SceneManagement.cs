// Part of the Unity engine stand-in (see UnityEngine.cs): the start registers each scene's builder.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static readonly Dictionary<string, Action> Builders = new();
    internal static string next;
    public static void LoadScene(string name) => next = name;
}
