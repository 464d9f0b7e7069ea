using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Writes a location cutscene file with the game's GameBinaryWriter, in the layout
/// CutsceneManager.LoadCutscenes reads: block 1 (preload roots), then block 2 (the other roots),
/// each an Int32 count followed by the roots. A step is a function that writes its type code, its
/// Id and Flags, then its payload; add more steps with <see cref="Step(CutsceneType, int, CutsceneFlags, Action{GameBinaryWriter})"/>.
/// </summary>
public class CutsceneFile
{
    /// <summary>No id: the value the game uses for a step without one.</summary>
    public const int NoId = int.MinValue;

    readonly List<Action<GameBinaryWriter>> preload = new List<Action<GameBinaryWriter>>();
    readonly List<Action<GameBinaryWriter>> roots = new List<Action<GameBinaryWriter>>();

    /// <summary>Adds roots to block 2, read after the items' OnPreload pass.</summary>
    public CutsceneFile Add(params Action<GameBinaryWriter>[] root)
    {
        roots.AddRange(root);
        return this;
    }

    /// <summary>Adds roots to block 1, read before the items' OnPreload pass.</summary>
    public CutsceneFile Preload(params Action<GameBinaryWriter>[] root)
    {
        preload.AddRange(root);
        return this;
    }

    public byte[] Bytes()
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (GameBinaryWriter w = new GameBinaryWriter(stream))
            {
                WriteAll(w, preload);
                WriteAll(w, roots);
            }
            return stream.ToArray();
        }
    }

    /// <summary>
    /// Writes the file where Resources.Load("Adventure/&lt;name&gt;") finds it (the Resources folder next
    /// to the build) and returns the name to put in AdventureScene.cutsceneFilePath.
    /// </summary>
    public string Save(string name)
    {
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "Adventure");
        Directory.CreateDirectory(dir);
        File.WriteAllBytes(Path.Combine(dir, name + ".bytes"), Bytes());
        // Drops an earlier load of this name, so the file saved anew is read anew.
        UnityEngine.Resources.UnloadAsset(UnityEngine.Resources.Load<UnityEngine.TextAsset>("Adventure/" + name));
        return name;
    }

    static void WriteAll(GameBinaryWriter w, List<Action<GameBinaryWriter>> list)
    {
        w.Write(list.Count);
        foreach (Action<GameBinaryWriter> root in list)
            root(w);
    }

    // ---- steps ----

    /// <summary>Any step: type code, Id, Flags, then the payload.</summary>
    public static Action<GameBinaryWriter> Step(CutsceneType type, int id, CutsceneFlags flags, Action<GameBinaryWriter> payload = null)
    {
        return w =>
        {
            w.Write((int)type);
            w.Write(id);
            w.Write((int)flags);
            if (payload != null)
                payload(w);
        };
    }

    /// <summary>A root: the group payload, then name, item id (-1 = the scene), mode, breakable at start, area.</summary>
    public static Action<GameBinaryWriter> Root(int id, string name, int itemId, AdventureCutsceneMode mode,
        Action<GameBinaryWriter>[] requirements, params Action<GameBinaryWriter>[] children)
    {
        return w =>
        {
            Step(CutsceneType.RootCutscene, id, CutsceneFlags.RootCutscene, GroupPayload(requirements, children))(w);
            w.Write(name);
            w.Write(itemId);
            w.Write((short)mode);
            w.Write(true);
            w.Write("");
        };
    }

    public static Action<GameBinaryWriter> Root(int id, string name, int itemId, AdventureCutsceneMode mode, params Action<GameBinaryWriter>[] children)
    {
        return Root(id, name, itemId, mode, new Action<GameBinaryWriter>[0], children);
    }

    public static Action<GameBinaryWriter> Group(int id, CutsceneFlags flags, Action<GameBinaryWriter>[] requirements, params Action<GameBinaryWriter>[] children)
    {
        return Step(CutsceneType.GroupCutscene, id, flags | CutsceneFlags.GroupCutscene, GroupPayload(requirements, children));
    }

    static Action<GameBinaryWriter> GroupPayload(Action<GameBinaryWriter>[] requirements, Action<GameBinaryWriter>[] children)
    {
        return w =>
        {
            w.Write(requirements.Length);
            foreach (Action<GameBinaryWriter> r in requirements)
                r(w);
            w.Write(children.Length);
            foreach (Action<GameBinaryWriter> c in children)
                c(w);
        };
    }

    /// <summary>A requirement: every expression of the location's evaluator must be non-zero.</summary>
    public static Action<GameBinaryWriter> Requirements(params int[] expressionIds)
    {
        return Step(CutsceneType.Requirements, NoId, CutsceneFlags.Default, w => w.Write(expressionIds));
    }

    /// <summary>Sets a variable to the value of an evaluator expression.</summary>
    public static Action<GameBinaryWriter> Evaluate(int variableId, int expressionId, CutsceneFlags flags = CutsceneFlags.Default)
    {
        return Step(CutsceneType.Evaluate, NoId, flags, w => { w.Write(variableId); w.Write(expressionId); });
    }

    /// <summary>Waits for the steps with these ids to finish and for the expressions to hold.</summary>
    public static Action<GameBinaryWriter> Wait(int[] stepIds, int[] expressionIds, CutsceneFlags flags = CutsceneFlags.Blocker)
    {
        return Step(CutsceneType.Wait, NoId, flags, w =>
        {
            w.Write(stepIds);
            w.Write(expressionIds.Length);
            foreach (int e in expressionIds)
                w.Write(e);
        });
    }

    /// <summary>Waits for some seconds (a synchronized step with no sync or release).</summary>
    public static Action<GameBinaryWriter> WaitForSeconds(int id, float seconds, CutsceneFlags flags = CutsceneFlags.Blocker)
    {
        return Step(CutsceneType.WaitForSeconds, id, flags, w => { NoSync(w); w.Write(seconds); });
    }

    /// <summary>The sync header of a synchronized step: sync and release ids, none.</summary>
    public static void NoSync(GameBinaryWriter w)
    {
        w.Write(NoId);
        w.Write(NoId);
        w.Write(NoId);
        w.Write(NoId);
    }

    public static Action<GameBinaryWriter> Play(int cutsceneId)
    {
        return Step(CutsceneType.PlayCutscene, NoId, CutsceneFlags.Default, w => w.Write(cutsceneId));
    }

    public static Action<GameBinaryWriter> Save(int slot)
    {
        return Step(CutsceneType.Save, NoId, CutsceneFlags.Default, w => w.Write(slot));
    }

    public static Action<GameBinaryWriter> Log(string message)
    {
        return Step(CutsceneType.DebugLog, NoId, CutsceneFlags.Default, w => w.Write(message));
    }

    public static Action<GameBinaryWriter> Queue(int cutsceneId)
    {
        return Step(CutsceneType.QueueCutscene, NoId, CutsceneFlags.Default, w => w.Write(cutsceneId));
    }

    public static Action<GameBinaryWriter> Stop(int cutsceneId)
    {
        return Step(CutsceneType.StopCutscene, NoId, CutsceneFlags.Default, w => w.Write(cutsceneId));
    }

    /// <summary>Ends the cutscene tree it stands in.</summary>
    public static Action<GameBinaryWriter> Abort()
    {
        return Step(CutsceneType.AbortCutscene, NoId, CutsceneFlags.Default);
    }

    /// <summary>Sends a command to an item (a negative id: the scene).</summary>
    public static Action<GameBinaryWriter> Invoke(int itemId, int command, int intParam, string stringParam)
    {
        return Step(CutsceneType.Invoke, NoId, CutsceneFlags.Default, w => { w.Write(itemId); w.Write(command); w.Write(intParam); w.Write(stringParam); });
    }

    /// <summary>Calls an item's public method (string, int) by name.</summary>
    public static Action<GameBinaryWriter> InvokeMethod(int itemId, string methodName, string stringParam, int intParam)
    {
        return Step(CutsceneType.ItemInvokeMethod, NoId, CutsceneFlags.Default, w =>
        {
            w.Write(itemId);
            w.Write("");
            w.Write(methodName);
            w.Write(stringParam);
            w.Write(intParam);
        });
    }

    public static Action<GameBinaryWriter> SetMusic(string musicName)
    {
        return Step(CutsceneType.SetMusic, NoId, CutsceneFlags.Default, w => w.Write(musicName));
    }

    public static Action<GameBinaryWriter> SetAreaActive(int areaId, bool state)
    {
        return Step(CutsceneType.SetAreaAcitve, NoId, CutsceneFlags.Default, w => { w.Write(areaId); w.Write(state); });
    }

    /// <summary>Stops the idle of NPCs; with autoExit the cutscene's end sends the NPC back to idle.</summary>
    public static Action<GameBinaryWriter> StopNPCIdle(bool wait, int npcId, bool autoExit)
    {
        return Step(CutsceneType.StopNPCIdle, NoId, CutsceneFlags.Default, w =>
        {
            NoSync(w);
            w.Write(wait);
            w.Write(1);
            w.Write(npcId);
            w.Write(autoExit);
            w.Write("");
        });
    }

    /// <summary>An animation clip entry of an animation step: the clip name, no optional values.</summary>
    public static void Clip(GameBinaryWriter w, string clipName)
    {
        w.Write(clipName);
        w.Write((int)ClipParameters.None);
    }
}
