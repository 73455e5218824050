using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: runs the game server stand-in on 127.0.0.1:10080, loads the first scene and steps
/// frames, taking typed commands (type "help").
/// </summary>
public static class Program
{
    const string Help =
        "commands:\n" +
        "  step [n]            step n frames (default 30)\n" +
        "  click <path>        click the shown, enabled button (or flip the toggle) at an object path\n" +
        "  type <path> <text>  type a text into the shown input field at an object path\n" +
        "  drag <path> <dx> <dy>\n" +
        "                      drag the scroll view (or object) at an object path by dx, dy pixels\n" +
        "  show                list the open objects with their texts, buttons and inputs\n" +
        "  open <path>         show a hidden object, as in the editor (the dev login panel:\n" +
        "                      open Canvas/BackGround/LoginRegist)\n" +
        "  quit";

    public static int Main(string[] args)
    {
        List<string> accounts = new List<string>();
        bool server = true;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--account" && i + 1 < args.Length)
            {
                accounts.Add(args[++i]);
            }
            else if (args[i] == "--no-server")
            {
                server = false;
            }
        }
        GameServer.Server gameServer = null;
        if (server)
        {
            gameServer = new GameServer.Server(GameServer.Server.DefaultPort, null, accounts);
            gameServer.Start();
        }
        Scenes.Start();
        Host.Step(30);
        Console.WriteLine(Help);
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                continue;
            }
            int n;
            switch (parts[0])
            {
                case "step":
                    Host.Step(parts.Length > 1 && int.TryParse(parts[1], out n) ? n : 30);
                    break;
                case "click":
                    Console.WriteLine(parts.Length > 1 && Host.Click(parts[1]) ? "clicked" : "no shown, enabled button there");
                    Host.Step(30);
                    break;
                case "type":
                    Console.WriteLine(parts.Length > 1 && Host.Type(parts[1], parts.Length > 2 ? parts[2] : "") ? "typed" : "no shown input field there");
                    break;
                case "drag":
                    string[] d = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    float dx, dy;
                    Console.WriteLine(d.Length == 4 && float.TryParse(d[2], out dx) && float.TryParse(d[3], out dy) && Host.Drag(d[1], dx, dy) ? "dragged" : "nothing shown there takes a drag");
                    Host.Step(30);
                    break;
                case "open":
                    Console.WriteLine(parts.Length > 1 && Host.Open(parts[1]) ? "opened" : "nothing there");
                    break;
                case "show":
                    Console.Write(Host.Show());
                    break;
                case "quit":
                    EngineHost.QuitRequested = true;
                    break;
                default:
                    Console.WriteLine(Help);
                    break;
            }
        }
        if (gameServer != null)
        {
            gameServer.Stop();
        }
        return 0;
    }
}
