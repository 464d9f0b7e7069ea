/*
 * Builds the island scene with the heroine, her controller and the carriers, then drives the
 * controller through the motor boat, the rowing boat and the lift by stepping the engine loop.
 * Each test checks where the heroine ends up, her scale, the controller state, the ViolettStan
 * variable and whether saving is allowed. Each test starts with Island. Its setup callback
 * reassigns every field the test reads, so after a second Island the fields point at the new
 * objects. Each boat's paths are laid along x, so a position on them can be judged by x alone.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// J55: the island's carriers (boats, lift, jump bridges) that WyspaController moves the heroine
/// between. The island is built as its scene holds the carriers: the heroine with WyspaController,
/// the motor boat, the rowing boat and the lift; WyspaScene's own OnBeforeEnter hands on to
/// WyspaController.OnBeforeEnter, which the tests call in its place.
/// </summary>
public class CarrierTests : EngineTest
{
    AdventureScene scene;
    AdventureNPC hero;
    WyspaController controller;
    Boat motorBoat;
    Boat smallBoat;
    Elevator lift;
    Animation liftAnimation;

    void Island(ElevatorState liftState = ElevatorState.Up)
    {
        scene = StoryScene.Start<AdventureScene>(Location.Wyspa, new CutsceneFile(), s =>
        {
            hero = StoryHero.Add(Vector3.zero);
            StoryScene.Add<CurvePathMover>(hero.gameObject);
            controller = StoryScene.Add<WyspaController>(hero.gameObject);
            controller.Scene = s;
            controller.grasshopperBoat = motorBoat = Boat("Statek", BoatType.Grasshopper, new Vector3(0, 1, 0));
            controller.smallBoat = smallBoat = Boat("Lodka", BoatType.Small, new Vector3(20, 1, 0));
            controller.elevator = lift = Lift(liftState);
        });
        // This runs only after Start, once the controller holds both boats and the lift; the first
        // test expects the heroine on the motor boat's seat right after it, though she was added
        // at the origin.
        StoryScene.Run(() => controller.OnBeforeEnter());
    }

    /// <summary>A boat with its seat and two-part in and out paths of three nodes each, running along x from the seat.</summary>
    static Boat Boat(string name, BoatType type, Vector3 seat)
    {
        GameObject go = StoryScene.Make(name);
        Boat boat = StoryScene.Add<Boat>(go);
        boat.boatType = type;
        // Points hands back an array; the seat is its one and only point.
        boat.TransformForViolett = LocationsCScene.Points(name + "Seat", go.transform, seat)[0];
        Vector3 x = Vector3.right;
        // With the seat at (0,1,0), In0 runs x 0, 1, 2 and In1 runs x 2, 3, 5, so the two parts
        // meet at seat + 2x and the far end is 5 units from the seat; the Out paths repeat the
        // same nodes.
        boat.InPathPart0 = LocationsCScene.Points(name + "In0_", go.transform, seat, seat + x, seat + 2 * x);
        boat.InPathPart1 = LocationsCScene.Points(name + "In1_", go.transform, seat + 2 * x, seat + 3 * x, seat + 5 * x);
        boat.OutPathPart0 = LocationsCScene.Points(name + "Out0_", go.transform, seat, seat + x, seat + 2 * x);
        boat.OutPathPart1 = LocationsCScene.Points(name + "Out1_", go.transform, seat + 2 * x, seat + 3 * x, seat + 5 * x);
        return boat;
    }

    /// <summary>The lift and, on its own object, the legacy clips that carry it with ElevatorAnimations relaying their events.</summary>
    Elevator Lift(ElevatorState state)
    {
        GameObject go = StoryScene.Make("Winda");
        Elevator elevator = StoryScene.Add<Elevator>(go);
        elevator.state = state;
        // The socket sits at x 40, away from both boats' paths (x 0 to 5 and x 20 to 25).
        elevator.ViolettSocket = LocationsCScene.Points("ViolettSocket", go.transform, new Vector3(40, 0, 0))[0];
        GameObject clips = StoryScene.Make("WindaAnim", go.transform);
        elevator.Anim = liftAnimation = StoryScene.Clips(clips, 2f, ElevatorAnimations.CLIP_WINDA_W_GORE, ElevatorAnimations.CLIP_WINDA_W_DOL);
        // The relay needs both the animation it watches and the elevator it reports to; without
        // either, the clips could move nothing.
        ElevatorAnimations relay = StoryScene.Add<ElevatorAnimations>(clips);
        relay.HandledAnimation = liftAnimation;
        relay.Elevator = elevator;
        return elevator;
    }

    [Fact]
    public void J55_MotorBoatCarriesTheHeroAndSetsHerDownOnTheWalkmeshAtTheEndOfItsOutPath()
    {
        Island();
        Assert.Equal(motorBoat.TransformForViolett.position, hero.transform.position);
        Assert.False(scene.AllowSaveGame);

        StoryScene.Run(() => controller.GoOutGrasshopperBoat());
        // The 600-frame cap turns a controller that never reaches Walkmesh into a failed assertion
        // rather than an endless loop.
        Assert.True(EngineLoop.RunUntil(() => controller.State == ControllerState.Walkmesh, 600));

        // OutPathPart1[2] is seat + 5x, here (5,1,0); the 0.1 tolerance allows for a mover that
        // stops near, not exactly on, the last node, and the position is printed when it fails.
        Assert.True(Vector3.Distance(motorBoat.OutPathPart1[2].position, hero.transform.position) < 0.1f, hero.transform.position.ToString());
        // ViolettStan is 0 once she is on the walkmesh and 1 once she is seated (see the
        // rowing-boat test).
        Assert.Equal(0, AdventureManager.Instance.GetVariable("ViolettStan"));
        Assert.Equal(NPCController.State.Idle, hero.NPCController.state);
        Assert.True(scene.AllowSaveGame);
    }

    // ---- slips ----

    [Fact]
    public void BoardingTheRowingBoatWalksTheInPathBackwardsAndSeatsTheHero()
    {
        Island();
        // She starts at the far end of the in path, (25,1,0), so boarding must walk that path back
        // to the seat at x 20.
        hero.transform.position = smallBoat.InPathPart1[2].position;

        StoryScene.Run(() => controller.GoIntoSmallBoat());
        EngineLoop.Frames(60);
        Vector3 halfway = hero.transform.position;
        EngineLoop.Frames(300);

        // Sampled after 60 of 360 frames: an x strictly between 20 and 25 shows she walked the
        // path rather than jumping straight to the seat.
        Assert.True(halfway.x < smallBoat.InPathPart1[2].position.x && halfway.x > smallBoat.TransformForViolett.position.x, halfway.ToString());
        Assert.Equal(smallBoat.TransformForViolett.position, hero.transform.position);
        Assert.Equal(87, hero.GetComponent<Animator>().GetInteger("CustomAnimation"));
        Assert.Equal(1, AdventureManager.Instance.GetVariable("ViolettStan"));
    }

    [Fact]
    public void TheLiftGoingBackUpSetsTheHeroDownOnTheWalkmesh()
    {
        Island(ElevatorState.Down);
        // The lift starts Down, and she is attached before the clip plays so the ride carries her.
        StoryScene.Run(() => controller.AttachToElevator());

        StoryScene.Run(() => liftAnimation.Play(ElevatorAnimations.CLIP_WINDA_W_GORE), 180);

        Assert.True(lift.IsUp());
        Assert.Equal(ControllerState.Walkmesh, controller.State);
        // Compared to 2 decimal places.
        Assert.Equal(Elevator._UP_SCALE, hero.Scale, 2);
        Assert.True(scene.AllowSaveGame);
    }

    [Fact]
    public void TheLiftsStateIsSavedWithTheIsland()
    {
        Island(ElevatorState.Down);
        MemoryStream save = new MemoryStream();
        // EngineLoop.Reset drops this island, and the next one is built with the lift Up, so a
        // Down lift after Read can only have come from the saved bytes.
        controller.Write(new GameBinaryWriter(save));

        EngineLoop.Reset();
        Island(ElevatorState.Up);
        controller.Read(new GameBinaryReader(new MemoryStream(save.ToArray())));

        Assert.True(lift.IsDown());
    }

    [Fact]
    public void TheLiftStartingUpFromTheBottomGrowsTheHeroFromHerBoatSize()
    {
        Island(ElevatorState.Down);
        StoryScene.Run(() => controller.AttachToElevator());

        // After only 10 frames the ride is still under way; InRange is inclusive at both ends, so
        // a scale still exactly at the boat size passes too.
        StoryScene.Run(() => liftAnimation.Play(ElevatorAnimations.CLIP_WINDA_W_GORE), 10);

        Assert.Equal(ElevatorState.GoingUp, lift.state);
        Assert.InRange(hero.Scale, Elevator._SMALLBOAT_SCALE, Elevator._UP_SCALE);
    }
}
