// The Player: the host's part of the Unity player (build scenes, run frames, turn typed commands into touches).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Collections.Generic;
using UnityEngine;

public static class PlayerProgram
{
    /// <summary>
    /// Sets up the data folder, the device, the accounts and the local game server, loads the
    /// startup scene, then runs one typed command per input line; it stops at end of input, at
    /// "quit" or once the game asks to quit, then stops the server and returns 0.
    /// </summary>
    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        // The first argument names the data folder; with none it is "playerdata" under the current
        // directory, made absolute so every path built from it is too.
        string data = Path.GetFullPath(args.Length > 0 ? args[0] : "playerdata");
        Directory.CreateDirectory(data);
        // Unity code reads its saves from Application.persistentDataPath, so it is set before any
        // scene loads.
        Application.persistentDataPath = data;
        Console.WriteLine("Player data: " + data);
        // Culture and proxy are set before the server starts and before the game runs, so the
        // first request already goes through the proxy.
        SetUpDevice();
        accountsFile = Path.Combine(data, "server", "accounts.json");
        // Accounts from the last run go into the server's dictionary before the server starts
        // answering.
        LoadAccounts();
        string url = GameServer.Server.Start();
        // The game's web service calls go to this URL, so they reach the local server.
        IxlaVel.Gaming.Engine.GoKart._WebServiceManagerBase.ServiceURL = url;
        Console.WriteLine("Game server stand-in: " + url);

        Scenes.RegisterAll();
        Host.Load("0");
        // One frame runs so the startup scene has had its first frame before the first command is
        // read.
        Host.RunFrame();

        string line;
        // QuitRequested is checked before each read; a null line means the input has ended.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without echo, so a command script
            // can carry comments.
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            if (line == "quit")
                break;
            try
            {
                // A failing command is reported and the loop goes on: "key Foo" makes Enum.Parse
                // throw, and "wait x" makes float.Parse throw.
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("  (" + e.GetType().Name + ": " + e.Message + ")");
            }
            // Accounts are written after every command, failed ones too, so a run that stops early
            // keeps what changed up to then.
            SaveAccounts();
        }
        // This message tells the game's own quit apart from "quit" or the end of input.
        if (Host.QuitRequested)
            Console.WriteLine("The game quit.");
        GameServer.Server.Stop();
        return 0;
    }

    static string accountsFile;
    /// <summary>
    /// IncludeFields makes System.Text.Json read and write public fields, which it skips by
    /// default.
    /// </summary>
    static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

    // The game's server keeps its accounts; the stand-in keeps them in memory, so the Player stores them in
    // the data folder (in a subfolder: the game deletes unknown files at its top level) for the next run.
    static void LoadAccounts()
    {
        // With no file yet, as on a first run, the server keeps only the accounts it already
        // holds.
        if (!File.Exists(accountsFile))
            return;
        var accounts = JsonSerializer.Deserialize<Dictionary<string, GameServer.Account>>(File.ReadAllText(accountsFile), json);
        // Each stored account is copied over any entry with the same key; the lock is the one
        // SaveAccounts takes.
        lock (GameServer.Server.Accounts)
            foreach (var pair in accounts)
                GameServer.Server.Accounts[pair.Key] = pair.Value;
    }

    static void SaveAccounts()
    {
        // The server subfolder may not exist yet, as on a first run.
        Directory.CreateDirectory(Path.GetDirectoryName(accountsFile));
        lock (GameServer.Server.Accounts)
            File.WriteAllText(accountsFile, JsonSerializer.Serialize(GameServer.Server.Accounts, json));
    }

    /// <summary>
    /// Splits the line at its first space into a verb, matched exactly and case-sensitively, and a
    /// trimmed argument: "tap  Play Game" gives verb "tap" and argument "Play Game"; most verbs
    /// then run game time so the game answers before the next line.
    /// </summary>
    static void Command(string line)
    {
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (verb)
        {
            case "tap":
                GameObject target = Host.Find(arg);
                // When Find gives null the command returns before any game time runs.
                if (target == null)
                {
                    Console.WriteLine("  (nothing named " + arg + " is on screen)");
                    return;
                }
                Host.Tap(target);
                Host.Run(1f);
                break;
            case "type":
            case "done":
                TouchScreenKeyboard keyboard = TouchScreenKeyboard.Current;
                // Typing needs a keyboard the game has opened; without an active one no game time
                // runs.
                if (keyboard == null || !keyboard.active)
                {
                    Console.WriteLine("  (no keyboard is open)");
                    return;
                }
                if (verb == "type")
                    keyboard.text = arg;
                else
                    keyboard.done = true;
                Host.Run(0.2f);
                break;
            case "key":
                // Names match case-insensitively, so "key escape" works; an unknown name throws
                // and Main reports it.
                Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                Host.Run(1f);
                break;
            case "button":
                Host.GuiClick = arg;
                Host.Run(0.5f);
                break;
            case "press":
                if (!Prime31.EtceteraAndroidManager.Press(arg))
                    Console.WriteLine("  (no alert shows a button " + arg + ")");
                Host.Run(0.5f);
                break;
            case "review":
                if (!Prime31.EtceteraAndroidManager.AnswerReview(arg))
                    Console.WriteLine("  (no review prompt is open)");
                Host.Run(0.5f);
                break;
            case "facebook":
                // At most three parts, so the last name keeps its spaces: "EMAIL Ann Van Dyke"
                // gives "EMAIL", "Ann" and "Van Dyke".
                string[] a = arg.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (a.Length < 3)
                {
                    Console.WriteLine("  (facebook EMAIL FIRST LAST)");
                    return;
                }
                Prime31.FacebookAndroid.SetAccount(a[0], a[1], a[2], GameServer.Server.PhotoUrl);
                break;
            case "grace":
                // InvariantCulture reads "1.5" the same under every machine culture; "wait" parses
                // its seconds the same way.
                GameServer.Server.VerificationGrace = TimeSpan.FromSeconds(double.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "online":
                // Only "off" takes the network away; any other argument, empty included, makes it
                // reachable.
                Application.internetReachability = arg == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "wait":
                Host.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "show":
                Show.Screen();
                break;
            default:
                Console.WriteLine("  (commands: tap NAME, type TEXT, done, key Escape, button LABEL, press LABEL, review later|never|rate, facebook EMAIL FIRST LAST, online on|off, grace SECONDS, wait SECONDS, show, quit)");
                break;
        }
    }

    /// <summary>
    /// The device: a phone always has a language and a country, so where this machine's culture names none the
    /// Player's device is en-US; and no web request leaves this machine (<see cref="KeepNetworkLocal"/>).
    /// </summary>
    public static void SetUpDevice()
    {
        // An empty culture name is the invariant culture, which names no language or country.
        if (System.Globalization.CultureInfo.CurrentCulture.Name == string.Empty)
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en-US");
        KeepNetworkLocal();
    }

    /// <summary>
    /// The game also calls outside services by name (icanhazip.com, ip-api.com...); every web request not
    /// for this machine goes to a closed local port and fails at once, as it would offline.
    /// </summary>
    public static void KeepNetworkLocal()
    {
        // Binding to port 0 lets the system pick a free port; stopping the listener closes it
        // again, so connections to it are refused.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // true bypasses the proxy for local addresses, so requests to this machine, such as to the
        // game server, go direct.
        var proxy = new WebProxy("http://127.0.0.1:" + port, true);
        WebRequest.DefaultWebProxy = proxy;
        // Both the WebRequest default and the HttpClient default are set, so requests through
        // either API use the closed port.
        System.Net.Http.HttpClient.DefaultProxy = proxy;
    }
}
