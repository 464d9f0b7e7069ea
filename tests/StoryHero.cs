using System;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The hero, Violett (adventure item 0), as a location scene holds it: an AdventureNPC with its
/// NavMeshAgent, its Animator (with an avatar) and its NPCController, on a collider tagged Player.
/// Add it in a StoryScene setup; the scene's OnEnter cutscene then makes it the hero (<see cref="Enter"/>).
/// </summary>
public static class StoryHero
{
    public const int Id = 0;

    /// <summary>
    /// The root motion its animator gives (Animator.rootVelocity, forward, units per second): the
    /// controller moves the character by it while walking, and also in custom animations and on
    /// ladders, so a test that plays those sets the velocity their clips would give.
    /// </summary>
    public const float WalkSpeed = 3f;

    /// <summary>The hero, or another NPC with the given adventure id, made inactive before the scene starts.</summary>
    public static AdventureNPC Add(Vector3 position, int itemId = Id, string name = "Violett")
    {
        GameObject go = StoryScene.Make(name);
        if (itemId == Id)
            go.tag = "Player";
        go.transform.position = position;
        StoryScene.Add<CapsuleCollider>(go);
        StoryScene.Add<NavMeshAgent>(go).stoppingDistance = 0.1f;
        Animator animator = StoryScene.Add<Animator>(go);
        animator.avatar = new Avatar();
        animator.rootVelocity = Vector3.forward * WalkSpeed;
        StoryScene.Add<NPCController>(go);
        AdventureNPC npc = StoryScene.Add<AdventureNPC>(go);
        npc.ItemId = itemId;
        npc.Scale = 1f;
        return npc;
    }

    /// <summary>
    /// An OnEnter root of the scene that makes item <see cref="Id"/> the hero (SetHero step) and,
    /// when a surface index is given, enables that walk surface (SetActiveWalkMesh step).
    /// </summary>
    public static Action<GameBinaryWriter> Enter(int rootId, int surface = -1)
    {
        Action<GameBinaryWriter> setHero = CutsceneFile.Step(CutsceneType.SetHero, CutsceneFile.NoId, CutsceneFlags.Default, w => w.Write(Id));
        if (surface < 0)
            return CutsceneFile.Root(rootId, "EnterHero", -1, AdventureCutsceneMode.OnEnter, setHero);
        return CutsceneFile.Root(rootId, "EnterHero", -1, AdventureCutsceneMode.OnEnter, setHero,
            CutsceneFile.Step(CutsceneType.SetActiveWalkMesh, CutsceneFile.NoId, CutsceneFlags.Default, w => w.Write(surface)));
    }
}
