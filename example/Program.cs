/*
 * Parses the command line, can start the in-process game server, starts the first scene and steps
 * 30 frames, then reads console commands until input ends or quit is requested. Each line goes to
 * Run. Run splits off the command word and passes the rest to Host as an object path. A click or
 * drag is followed by 30 more frames so the game can react before the next command. Quit only sets
 * EngineHost.QuitRequested, which Main's loop checks before it reads another line. The server is
 * stopped only after that loop ends.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The start: runs the game server stand-in on 127.0.0.1:10080, loads the first scene and steps
/// frames, taking typed commands (type "help"). A path is taken whole, spaces and all, save
/// type's (its text follows it): there a child whose name has a space is written "#n", its index.
/// </summary>
public static class Program
{
    const string Help =
        "commands:\n" +
        "  step [n]            step n frames (default 30)\n" +
        "  click <path>        click the shown, enabled button (or flip the toggle) at an object path\n" +
        "  type <path> <text>  type a text into the shown input field at an object path (a path\n" +
        "                      with no space: #n names the child at index n, from 0)\n" +
        "  drag <path> <dx> <dy>\n" +
        "                      drag the scroll view, slider (or object) at an object path by dx, dy pixels\n" +
        "  show                list the open objects with their texts, buttons, inputs and sliders\n" +
        "  open <path>         show a hidden object, as in the editor (the dev login panel:\n" +
        "                      open Canvas/BackGround/LoginRegist)\n" +
        "  quit";

    public static int Main(string[] args)
    {
        List<string> accounts = new List<string>();
        bool server = true;
        for (int i = 0; i < args.Length; i++)
        {
            // The value after --account is consumed here through ++i, so it is never read again as
            // an option. A --account that is the last argument is ignored.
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
            // No StreamingAssets path is passed, so the server searches for the folder itself.
            gameServer = new GameServer.Server(GameServer.Server.DefaultPort, null, accounts);
            gameServer.Start();
        }
        Scenes.Start();
        Host.Step(30);
        Console.WriteLine(Help);
        string line;
        // The flag is tested before ReadLine, so after quit no further line is read. A null from
        // ReadLine, which means input has ended, also ends the loop.
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
        if (gameServer != null)
        {
            gameServer.Stop();
        }
        return 0;
    }

    /// <summary>
    /// Runs one typed command.
    /// </summary>
    public static void Run(string line)
    {
        line = line.Trim();
        // The line is split into at most three parts, so the third part keeps its spaces: "type
        // a/b hello world" gives "type", "a/b" and "hello world".
        string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
        {
            return;
        }
        // The path is the whole rest of the line after the command word, spaces included: "click
        // Canvas/My Button" gives "Canvas/My Button".
        string path = line.Substring(parts[0].Length).Trim();
        int n;
        switch (parts[0])
        {
            case "step":
                // A missing or unparsable count steps 30 frames, so "step x" steps 30.
                Host.Step(parts.Length > 1 && int.TryParse(parts[1], out n) ? n : 30);
                break;
            case "click":
                Console.WriteLine(path.Length > 0 && Host.Click(path) ? "clicked" : "no shown, enabled button there");
                Host.Step(30);
                break;
            case "type":
                // The path here is parts[1], which ends at the first space; a missing text is
                // typed as an empty string.
                Console.WriteLine(parts.Length > 1 && Host.Type(parts[1], parts.Length > 2 ? parts[2] : "") ? "typed" : "no shown input field there");
                break;
            case "drag":
                // the last two words are dx and dy, the path is what comes before them
                Match d = Regex.Match(path, @"^(.+?)\s+(\S+)\s+(\S+)$");
                float dx, dy;
                // For "drag Scroll View 0 -120" the lazy first group takes "Scroll View", leaving
                // exactly two words for dx = 0 and dy = -120. Any failed parse prints the refusal
                // and sends no drag.
                Console.WriteLine(d.Success && float.TryParse(d.Groups[2].Value, out dx) && float.TryParse(d.Groups[3].Value, out dy) && Host.Drag(d.Groups[1].Value, dx, dy) ? "dragged" : "nothing shown there takes a drag");
                Host.Step(30);
                break;
            case "open":
                Console.WriteLine(path.Length > 0 && Host.Open(path) ? "opened" : "nothing there");
                break;
            case "show":
                Console.Write(Host.Show());
                break;
            case "quit":
                // This does not exit at once: the read loop in Main sees the flag and stops.
                EngineHost.QuitRequested = true;
                break;
            default:
                Console.WriteLine(Help);
                break;
        }
    }
}
