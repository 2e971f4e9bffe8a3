using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the host afresh, with no stored PlayerPrefs, and reads what it printed.
public abstract class HostTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected HostTest()
    {
        File.Delete("PlayerPrefs.txt");
        Console.SetOut(output);
        Host.Start();
    }

    public void Dispose() { Console.SetOut(console); }

    protected string Printed { get { return output.ToString(); } }

    protected static void Do(params string[] commands) { foreach (var c in commands) Host.Do(c); }

    protected static GameObject Obj(string name) { return Engine.Objects.First(o => o.name == name); }

    protected static T Get<T>(string name) { return Obj(name).GetComponent<T>(); }
}
