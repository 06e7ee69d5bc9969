using System.Diagnostics;
using System.Text.RegularExpressions;

/// <summary>
/// Starts the radio module stand-in (stubs/RadioModule, built beside the tests) on a free port and
/// socat joining it to a pty of its own, the serial device a reader is built on; stops both.
/// </summary>
public sealed class RadioModule : IDisposable
{
    private static int count;
    private readonly Process module;
    private readonly Process socat;

    public string Pty { get; } = $"/tmp/ttyRFID-{Environment.ProcessId}-{Interlocked.Increment(ref count)}";

    /// <param name="args">The stand-in's options after the port: --tag "EPC k=v ...", --antennas N, --region HEX.</param>
    public RadioModule(params string[] args)
    {
        // The tests run from tests/RfidApi.Tests/bin/CONFIGURATION/net10.0.
        string bin = Path.GetDirectoryName(Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory));
        string dll = Path.Combine(bin, "..", "..", "..", "..", "stubs", "RadioModule", "bin", Path.GetFileName(bin), "net10.0", "RadioModule.dll");
        module = Start(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", new[] { dll, "0" }.Concat(args));
        Match port = Regex.Match(module.StandardOutput.ReadLine() ?? "", @"listening on 127\.0\.0\.1:(\d+)");
        if (!port.Success)
        {
            Dispose();
            throw new InvalidOperationException("the radio module did not start: " + module.StandardError.ReadToEnd());
        }
        socat = Start("socat", new[] { $"pty,raw,echo=0,link={Pty}", $"tcp:127.0.0.1:{port.Groups[1].Value}" });
        for (int i = 0; i < 250 && !File.Exists(Pty); i++)
            Thread.Sleep(20);
    }

    /// <summary>A line for the stand-in's console ("gpi PIN 0|1", "antenna PORT 0|1"); returns its answer.</summary>
    public string Send(string line)
    {
        module.StandardInput.WriteLine(line);
        return module.StandardOutput.ReadLine();
    }

    private static Process Start(string file, IEnumerable<string> args)
    {
        var info = new ProcessStartInfo(file) { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (string arg in args)
            info.ArgumentList.Add(arg);
        return Process.Start(info);
    }

    public void Dispose()
    {
        foreach (Process process in new[] { socat, module })
        {
            if (process == null)
                continue;
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit(2000);
            process.Dispose();
        }
        File.Delete(Pty);
    }
}
