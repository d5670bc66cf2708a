/*
 * Runs a helper program as a child process that listens on a loopback port chosen before the
 * start. Everything it writes to standard output and error goes into one buffer under a lock, and
 * a test can poll that buffer for text it expects. The constructor returns once a TCP connection
 * to the port succeeds; once 30 seconds have passed or the process has exited, the socket error
 * propagates instead. Dispose kills the whole process tree if the process is still running, then
 * waits for it to exit.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace EvneZo.App.Tests;

/// <summary>
/// Starts a stand-in program of stubs/ (built beside the tests) on 127.0.0.1 and stops it with the test.
/// </summary>
public sealed class Stub : IDisposable
{
    private readonly Process process;
    private readonly StringBuilder output = new();

    public int Port { get; }

    public string Url => $"http://127.0.0.1:{Port}";

    /// <summary>What the stand-in printed so far.</summary>
    public string Output { get { lock (output) return output.ToString(); } }

    /// <summary>
    /// Starts stubs/NAME/bin/…/NAME.dll with the arguments, where {port} stands for a free port, and
    /// waits until that port accepts connections.
    /// </summary>
    public Stub(string name, string arguments)
    {
        Port = FreePort();
        // The path is built from the repository root, the tests' own build configuration and a
        // fixed net10.0 folder, so the stub must be built with the same configuration.
        string dll = Path.Combine(RepositoryRoot, "stubs", name, "bin", Configuration, "net10.0", name + ".dll");
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        start.ArgumentList.Add(dll);
        // The text is split on spaces after {port} is replaced, so no single argument can hold a
        // space; for example "serve {port}" with port 5123 gives the two arguments "serve" and
        // "5123".
        foreach (var argument in arguments.Replace("{port}", Port.ToString()).Split(' ', StringSplitOptions.RemoveEmptyEntries))
            start.ArgumentList.Add(argument);
        process = Process.Start(start)!;
        // Both streams append to the same buffer under the lock that Output also takes; the
        // handlers are attached before reading starts.
        process.OutputDataReceived += (_, e) => { lock (output) output.AppendLine(e.Data); };
        process.ErrorDataReceived += (_, e) => { lock (output) output.AppendLine(e.Data); };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        var until = DateTime.Now.AddSeconds(30);
        while (true)
        {
            // Each attempt opens and then closes a connection. A refused attempt is retried every
            // 100 ms until the deadline passes or the process exits; after that the filter is
            // false and the SocketException propagates.
            try { using var client = new TcpClient("127.0.0.1", Port); return; }
            catch (SocketException) when (DateTime.Now < until && !process.HasExited) { Thread.Sleep(100); }
        }
    }

    /// <summary>Waits until the stand-in's output holds the text.</summary>
    public bool WaitFor(string text, int seconds = 10)
    {
        var until = DateTime.Now.AddSeconds(seconds);
        while (!Output.Contains(text))
        {
            // Returns false on timeout instead of throwing, which leaves the assertion to the
            // caller.
            if (DateTime.Now > until) return false;
            Thread.Sleep(50);
        }
        return true;
    }

    public void Dispose()
    {
        // Only a stub that is still running is killed; WaitForExit then blocks until the process
        // has ended.
        if (!process.HasExited) process.Kill(entireProcessTree: true);
        process.WaitForExit();
        process.Dispose();
    }

    public static int FreePort()
    {
        // Binding to port 0 lets the operating system pick an unused loopback port, which is read
        // back and then released for the stub to bind.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public static string RepositoryRoot
    {
        get
        {
            // Walks up from the test output folder until it reaches a folder that holds
            // EvneZo.sln.
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "EvneZo.sln"))) folder = folder.Parent!;
            return folder.FullName;
        }
    }

    /// <summary>
    /// Returns Release when the output path has a Release folder segment, as in
    /// bin/Release/net10.0/; any other path gives Debug.
    /// </summary>
    private static string Configuration => AppContext.BaseDirectory.Contains($"{Path.DirectorySeparatorChar}Release{Path.DirectorySeparatorChar}") ? "Release" : "Debug";
}
