// Stand-in for the radio module behind a serial reader's port (test and development use only).
// No radio module is attached to the machines this library is built on, so this console program
// plays one: it listens on 127.0.0.1:PORT and answers the binary protocol exactly as the library's
// serial path sends and reads it. `socat pty,raw,echo=0,link=/tmp/ttyRFID0 tcp:127.0.0.1:PORT`
// turns the TCP port into the serial device the library opens.
//
//   RadioModule PORT [--tags FILE] [--tag "EPC key=value ..."]... [--antennas N] [--region HEX]
//
// PORT 0 picks a free port. When ready it prints "listening on 127.0.0.1:PORT". Tags come from
// the file and the --tag options (format in Tag.cs); without either, tags.txt beside the program
// is read. --antennas is the antenna count the module reports (default 4); --region is the region
// word kept in NVM (default 49200000: communication standard 73, FCC domain, all channels; 0 =
// region not configured). Lines on standard input change the field while it runs:
//   gpi PIN 0|1          a GPI pin (1-2) goes low or high
//   antenna PORT 0|1     an antenna is pulled out or plugged in
using System.Net;
using System.Net.Sockets;

namespace RadioModule;

static class Program
{
    static int Main(string[] args)
    {
        int port = -1;
        int antennas = 4;
        uint region = 0x49200000;
        var specs = new List<string>();
        string? tagsFile = null;
        try
        {
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--tags": tagsFile = args[++i]; break;
                    case "--tag": specs.Add(args[++i]); break;
                    case "--antennas": antennas = int.Parse(args[++i]); break;
                    case "--region": region = Convert.ToUInt32(args[++i], 16); break;
                    default: port = int.Parse(args[i]); break;
                }
            }
            if (port < 0 || antennas < 1 || antennas > 8)
            {
                throw new FormatException("a port number is needed, and 1-8 antennas");
            }
            if (tagsFile == null && specs.Count == 0)
            {
                tagsFile = Path.Combine(AppContext.BaseDirectory, "tags.txt");
            }
            if (tagsFile != null)
            {
                specs.InsertRange(0, File.ReadAllLines(tagsFile).Select(l => l.Split('#')[0].Trim()).Where(l => l.Length > 0));
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is IOException || e is OverflowException)
        {
            Console.Error.WriteLine($"RadioModule: {e.Message}");
            Console.Error.WriteLine("usage: RadioModule PORT [--tags FILE] [--tag \"EPC key=value ...\"]... [--antennas N] [--region HEX]");
            return 2;
        }

        List<Tag> tags;
        try
        {
            tags = specs.Select((spec, index) => Tag.Parse(spec, index + 1)).ToList();
        }
        catch (Exception e) when (e is FormatException || e is OverflowException)
        {
            Console.Error.WriteLine($"RadioModule: bad tag: {e.Message}");
            return 2;
        }

        var radio = new Radio(tags, antennas, region);
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"listening on 127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port} ({tags.Count} tags, {antennas} antennas)");
        Console.Out.Flush();
        new Thread(() => Console_(radio)) { IsBackground = true, Name = "console" }.Start();
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            client.NoDelay = true;
            new Thread(() => Serve(radio, client)) { IsBackground = true, Name = "host" }.Start();
        }
    }

    /// <summary>One host connection; a new connection replaces the one before.</summary>
    private static void Serve(Radio radio, TcpClient client)
    {
        var link = new Link(client);
        radio.Attach(link);
        var reader = new FrameReader();
        var buffer = new byte[4096];
        try
        {
            NetworkStream stream = client.GetStream();
            int count;
            while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                foreach (Received frame in reader.Feed(buffer, count))
                {
                    radio.Handle(link, frame);
                }
            }
        }
        catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
        {
        }
        radio.Detach(link);
        client.Close();
    }

    private static void Console_(Radio radio)
    {
        string? line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries);
            string answer = "usage: gpi PIN 0|1 | antenna PORT 0|1";
            if (words.Length == 3 && int.TryParse(words[1], out int number) && (words[2] == "0" || words[2] == "1"))
            {
                if (words[0] == "gpi")
                {
                    answer = radio.Gpi(number, words[2] == "1");
                }
                else if (words[0] == "antenna")
                {
                    answer = radio.Antenna(number, words[2] == "1");
                }
            }
            Console.WriteLine(answer);
            Console.Out.Flush();
        }
    }
}
