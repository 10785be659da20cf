using AcientSoldier.Manager;
using AcientSoldier.Player;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the console player does, on a data folder of its own.</summary>
static class Game
{
    public const string Decisions = "UICanvas/eventDialog/decisionList/Viewport/Content/";
    static string dataFolder;
    static StringWriter log;

    /// <summary>A first start on a fresh install.</summary>
    public static void NewInstall()
    {
        dataFolder = Path.Combine(Path.GetTempPath(), "acient-soldier-tests", Guid.NewGuid().ToString());
        Restart();
    }

    /// <summary>Quits the game and starts it again on the same data folder.</summary>
    public static void Restart()
    {
        foreach (GameObject root in Engine.roots.ToList()) UnityEngine.Object.Destroy(root);
        foreach (Type type in typeof(ValueManager).Assembly.GetTypes())
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(field => field.FieldType == type && !field.IsInitOnly))
                field.SetValue(null, null);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataFolder);
        Console.SetError(log = new StringWriter());
        ConsolePlayer.Start();
    }

    public static string DataFile(string name) => Path.Combine(dataFolder, name);

    /// <summary>What the game logged: sounds, ads, and any exception in a script.</summary>
    public static string Log => log.ToString();
    public static int Logged(string start) => Log.Split('\n').Count(line => line.StartsWith(start));

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Assert.Null(ConsolePlayer.Run(command));
        Assert.DoesNotContain("Exception", Log);
    }

    public static string ScreenText => ConsolePlayer.Screen();
    public static bool Shown(string path) => ConsolePlayer.Find(path)?.activeInHierarchy == true;
    public static T Get<T>(string path) => ConsolePlayer.Find(path).GetComponent<T>();
    public static string T(string id) => LanguageManager.Instance.getAString(id);
    public static Memo CurMemo => ValueManager.Instance.curMemo;

    /// <summary>Starts a new game and takes the first choice: the first night, at event E02.</summary>
    public static void FirstNight()
    {
        NewInstall();
        Do("click UICanvas/welcomDialog/startButton", "click " + Decisions + "0");
    }
}
