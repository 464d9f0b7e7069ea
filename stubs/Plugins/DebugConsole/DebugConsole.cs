// Plugin stand-in: the in-game developer console. It keeps the commands a scene registers by their
// word; a typed line is split into words and runs the command of its first word, which gets every
// word (the command word first) and answers with what it returns. The console lives in the loaded
// scene, so a scene change or a new world leaves it empty. It draws no window: a line is typed by
// passing it to Execute.
using System;
using System.Collections.Generic;
using UnityEngine;

public delegate object ConsoleCommand(params string[] args);

public class DebugConsole : MonoBehaviour
{
    static DebugConsole instance;

    readonly Dictionary<string, ConsoleCommand> commands = new Dictionary<string, ConsoleCommand>();

    static DebugConsole Instance
    {
        get
        {
            if (instance == null)
                instance = new GameObject("DebugConsole").AddComponent<DebugConsole>();
            return instance;
        }
    }

    public static void RegisterCommand(string word, ConsoleCommand command)
    {
        Instance.commands[word] = command;
    }

    public static object Execute(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        ConsoleCommand command;
        if (words.Length == 0 || !Instance.commands.TryGetValue(words[0], out command))
            return "Unknown command: " + line;
        return command(words);
    }
}
