using System;
using System.IO;
using System.Reflection;
using com.unity3d.player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene off Android, with a temporary prefs file, a new activity
/// stand-in, no helper cached in PluginFactory, and standard output captured.
/// </summary>
public abstract class HostTest : IDisposable
{
    private readonly StringWriter output = new StringWriter();
    private readonly string prefsFile = Path.GetTempFileName();

    protected HostTest()
    {
        Host.NewScene();
        PlayerPrefs.FilePath = prefsFile;
        UnityPlayer.currentActivity = new UnityPlayerActivity();
        HelperOn(RuntimePlatform.LinuxPlayer);
        Console.SetOut(output);
    }

    protected string Output
    {
        get { return output.ToString(); }
    }

    protected string[] Lines
    {
        get { return Output.Split(Environment.NewLine); }
    }

    /// <summary>
    /// Clears the helper that PluginFactory caches for the process, then asks it for a new one.
    /// </summary>
    protected static IPluginHelper HelperOn(RuntimePlatform platform)
    {
        Application.platform = platform;
        typeof(PluginFactory).GetField("currentHelper", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        return PluginFactory.GetPluginHelper();
    }

    public void Dispose()
    {
        File.Delete(prefsFile);
    }
}
