using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The engine stand-in is global state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the player's scene builder, with what is printed caught, and with every
/// web request sent to the web stand-in's port: online while a WebStandIn runs, else offline.
/// </summary>
public abstract class PlayerTest
{
    const int Port = 18080;
    readonly StringWriter output = new StringWriter();

    [ModuleInitializer]
    internal static void PointWebAtThisMachine()
    {
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Port);
    }

    protected PlayerTest()
    {
        Host.BuildScene = Scenes.Build;
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Console.SetOut(output);
    }

    protected string Printed { get { return output.ToString(); } }

    /// <summary>How many printed lines start with the text.</summary>
    protected int Lines(string start) { return Printed.Split('\n').Count(l => l.StartsWith(start)); }

    protected static bool Shown(string path) { return GameObject.Find(path) != null; }

    protected sealed class WebStandIn : IDisposable
    {
        readonly Process server;

        /// <summary>Serves the sample data, or only the one file given.</summary>
        public WebStandIn(string path = null, string body = null)
        {
            var folder = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(folder, "stubs", "web"))) folder = Path.GetDirectoryName(folder);
            var start = new ProcessStartInfo("python3")
            {
                ArgumentList = { Path.Combine(folder, "stubs", "web", "server.py"), Port.ToString() },
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            if (path != null)
            {
                var www = Directory.CreateTempSubdirectory().FullName;
                var file = Path.Combine(www, path);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, body);
                start.ArgumentList.Add(www);
            }
            server = Process.Start(start);
            server.BeginErrorReadLine();
            server.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
        }
    }
}
