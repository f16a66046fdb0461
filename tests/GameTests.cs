/*
 * These tests drive the game through Program: Start loads a scene by name, Run plays one command
 * string of held keys or a click, usually ending in a frame count, and Find fetches a scene object
 * whose components and positions are then checked. Main01 and Pick wrap the common setups, and
 * Get, Hero and At shorten the lookups. Each test starts its scene again before acting, sometimes
 * several times within one test. Because the engine's object list and settings are static, each
 * test depends on that restart, and no two tests may run at once.
 */
using UnityEngine;
using Xunit;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job played through the example's scenes, with keys held frame by frame.</summary>
public class GameTests
{
    static void Play(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    /// <summary>
    /// GetComponent returns the object's first component of type T, so an object holding two of one
    /// type yields the earlier one.
    /// </summary>
    static T Get<T>(string name) where T : Component => Program.Find(name).GetComponent<T>();
    static CharacterMovement Hero => Get<CharacterMovement>("hero");
    static Vector3 At(string name) => Program.Find(name).transform.position;

    /// <summary>
    /// Setting the hero's position also moves any child transforms by the same offset, and it
    /// resets y and z to zero whatever the scene placed there.
    /// </summary>
    static void Main01(float heroX = 0)
    {
        Program.Start("main01");
        Program.Find("hero").transform.position = new Vector3(heroX, 0, 0);
    }

    /// <summary>Opens the wheel, holds the arrows, releases Shift with them still held, then lets the level settle.</summary>
    static void Pick(string arrows) => Play("LeftShift " + arrows + " x5", arrows, "x100");

    [Fact]
    public void MenuStartsTheGameAndTogglesTheCredits()
    {
        Program.Start("menu");
        Play("click credits");
        Assert.True(Program.Find("credits panel").activeSelf);
        Play("click credits");
        Assert.False(Program.Find("credits panel").activeSelf);
        Play("click start");
        Assert.Equal("main01", Application.loadedLevelName);
    }

    [Fact]
    public void RunningSpeedsUpStopsAndBumpsTheWall()
    {
        Main01();
        // Seventy frames of RightArrow are enough to reach the speed cap, and the hundred empty
        // frames that follow bring the hero to a stop.
        Play("RightArrow x70");
        Assert.Equal(Hero.maxHorizontalSpeed, Hero.horizontalSpeed);
        Assert.Equal(States.walk, Hero.currentState);
        Assert.Equal(Direction.right, Hero.currentSide);
        Play("x100");
        Assert.Equal(0, Hero.horizontalSpeed);
        Assert.Equal(States.idle, Hero.currentState);

        Play("LeftArrow x300");
        // The z scale of -1 on the animation object mirrors it, which is how facing left shows;
        // three hundred frames left end at the wall, between -11.75 and -11.6.
        Assert.Equal(-1, Hero.animationCaller.transform.localScale.z);
        Assert.InRange(At("hero").x, -11.75f, -11.6f);
    }

    [Fact]
    public void JumpingLandsCutsUnderTheCeilingFallsInTheGapAndIgnoresAirPresses()
    {
        Main01();
        Play("Space", "x10");
        Assert.Equal(States.jump, Hero.currentState);
        Assert.True(At("hero").y > 1.5f);
        float speed = Hero.verticalSpeed;
        // A second Space in mid-air must not lift him: gravity keeps lowering the vertical speed
        // below the value sampled just before.
        Play("Space");
        Assert.True(Hero.verticalSpeed < speed);
        // The loop waits out the landing for at most two hundred frames, so a jump that never ends
        // fails the assertion on the next line instead of hanging the test.
        for (int k = 0; k < 200 && Hero.currentState == States.jump; k++)
            Play("x1");
        Assert.Equal(States.idle, Hero.currentState);
        Play("x20");
        Assert.Equal(0, At("hero").y, 4);
        Assert.Equal(States.idle, Hero.currentState);

        Main01(-7.5f);
        float top = 0;
        Play("Space");
        // The frame step sits in the loop's increment, so each height is sampled before the next
        // frame; the peak then has to stay between 0.5 and 0.8, well under the 1.5 of an open
        // jump.
        for (int k = 0; k < 100; k++, Play("x1"))
            top = Mathf.Max(top, At("hero").y);
        Assert.InRange(top, 0.5f, 0.8f);
        Assert.Equal(0, At("hero").y, 4);

        Main01(10);
        // Starting at x 10 and running right drops him into the gap, where he is still in the jump
        // state but below the floor at y 0.
        Play("RightArrow x22");
        Assert.Equal(States.jump, Hero.currentState);
        Assert.True(At("hero").y < 0);
    }

    [Fact]
    public void HandlesAreGrabbedFacingThemLetGoTurningAwayAndMovedByEAndP()
    {
        Main01();
        // He runs to the handle, jumps while still holding RightArrow and grabs it within ten
        // frames; after that, twenty idle frames must leave his height unchanged.
        Play("RightArrow x80", "RightArrow Space", "RightArrow x10");
        Assert.Equal(States.grabbed, Hero.currentState);
        float y = At("hero").y;
        Play("x20");
        Assert.Equal(y, At("hero").y);
        // Turning away with LeftArrow lets go: he is back in the jump state and already lower than
        // the grab height.
        Play("LeftArrow", "x2");
        Assert.Equal(States.jump, Hero.currentState);
        Assert.True(At("hero").y < y);

        // E shifts the handle one unit right, from 6.3 to 7.3, and P brings it back.
        Play("E", "x40");
        Assert.Equal(7.3f, At("handle").x, 3);
        Play("P", "x40");
        Assert.Equal(6.3f, At("handle").x, 3);

        // Turned away when he reaches the handle, he still grabs it once he turns to face it.
        Main01(5.6f);
        // Here he jumps facing left, and six frames later two frames of RightArrow turn him toward
        // the handle.
        Play("LeftArrow", "Space", "x6", "RightArrow x2");
        Assert.Equal(States.grabbed, Hero.currentState);
    }

    [Fact]
    public void TheHazardSendsTheHeroGlidingBackToTheCheckpoint()
    {
        Main01();
        Play("RightArrow x80");
        // The first eighty frames carry him past the checkpoint at x 3, before he reaches the
        // hazard.
        Assert.Equal(new Vector3(3, 0, 0), Get<CheckpointSaver>("hero").GetLastCheckpointPosition());
        Play("RightArrow x70");
        Assert.Equal(States.dead, Hero.currentState);
        Assert.False(Get<InputControl>("level").enabled);
        // After twenty-five frames he is still gliding, somewhere between 3.5 and 10; thirty more
        // put him exactly on the checkpoint, idle, with input on again.
        Play("x25");
        Assert.InRange(At("hero").x, 3.5f, 10);
        Play("x30");
        Assert.Equal(new Vector3(3, 0, 0), At("hero"));
        Assert.Equal(States.idle, Hero.currentState);
        Assert.True(Get<InputControl>("level").enabled);
    }

    [Fact]
    public void TheWheelSlowsTimeAndSwitchesTheMind()
    {
        Main01();
        var mind = Get<SwitcherStateMachine>("mind");
        Play("LeftShift");
        Assert.True(Program.Find("wheel").activeSelf);
        // A time scale of 0.2 means the wheel plays at one fifth speed until a slot is chosen.
        Assert.Equal(0.2f, Time.timeScale);
        Play("LeftShift RightArrow x5");
        // Slot 2 shows the highlighted icon 10 of a sheet 8 icons wide and 2 high.
        Assert.Equal(new Vector2(0.25f, 0), Program.Find("wheel").transform.GetChild(2).GetComponent<MeshFilter>().mesh.uv[0]);
        Play("RightArrow");
        Assert.Equal(MindStates.BURRONE, mind.currentState);
        Assert.False(Program.Find("wheel").activeSelf);
        Assert.Equal(1, Time.timeScale);
        // Tapping Shift with no arrow held, then releasing it for a frame, returns the mind to
        // IDLE.
        Play("LeftShift x3", "x1");
        Assert.Equal(MindStates.IDLE, mind.currentState);
    }

    [Fact]
    public void EachAbilityChangesItsPartOfTheLevelAndSwitchingAwayUndoesIt()
    {
        Main01();
        var camera = Get<Camera>("camera");
        // Walking left and settling for a hundred frames leaves the level dark, with the
        // background's blue channel under 0.1, which gives each ability below a known starting
        // point.
        Play("LeftArrow x60", "x100");
        Assert.True(camera.backgroundColor.b < 0.1f);
        Pick("UpArrow");
        Assert.True(camera.backgroundColor.b > 0.9f);
        Pick("");
        Assert.True(camera.backgroundColor.b < 0.1f);

        Pick("UpArrow RightArrow");
        var bridge = Program.Find("bridge(Clone)");
        Assert.True(bridge.collider.enabled);
        Assert.True(bridge.renderer.material.color.a > 0.99f && bridge.transform.position.y > -0.01f);
        Pick("");
        Assert.False(bridge.collider.enabled);
        // Switching away makes the bridge solid no longer and fades it out, and it sinks more than
        // 0.34 below its raised height.
        Assert.True(bridge.renderer.material.color.a < 0.01f && bridge.transform.position.y < -0.34f);

        Pick("RightArrow");
        Assert.Equal(3, Program.Find("expansion").transform.childCount);
        // The expansion ability adds three children and brings the chasm end from x 40 in to 37.
        Assert.Equal(37, At("chasm end").x);
        Pick("");
        Assert.Equal(0, Program.Find("expansion").transform.childCount);
        Assert.Equal(40, At("chasm end").x);

        Pick("DownArrow RightArrow");
        Assert.True(At("pali").y < -2.4f);
        Pick("");
        Assert.True(At("pali").y > -0.1f);

        Pick("DownArrow");
        Assert.Equal("Untagged", Program.Find("ghost touch").tag);
        Assert.True(Get<ParticleSystem>("ghost").isPlaying);
        Pick("");
        Assert.Equal("Dead", Program.Find("ghost touch").tag);
        // After the switch the touch area is tagged Dead again and the ghost plays its scare clip.
        Assert.Equal("Mostro_spaventa", Get<Animation>("ghost").playing);

        // Sent the way it already went, the tunnel stays where it is.
        var tunnel = Get<TunnelRiser>("tunnel");
        tunnel.Descend();
        Play("x1");
        Assert.Equal(0, At("tunnel").y);
        Pick("DownArrow LeftArrow");
        Assert.Equal(2, At("tunnel").y);
        tunnel.Rise();
        Play("x1");
        Assert.Equal(2, At("tunnel").y);
        Pick("");
        Assert.Equal(0, At("tunnel").y);

        Pick("LeftArrow");
        Assert.Equal(7.3f, At("handle").x, 3);
        Pick("");
        Assert.Equal(6.3f, At("handle").x, 3);

        Pick("UpArrow LeftArrow");
        // This ability halves the trap's fake delta time, from 0.02 to 0.01.
        Assert.Equal(0.01f, Get<DictateTime>("trap").fakeDeltaTime, 4);
        Pick("");
        Assert.Equal(0.02f, Get<DictateTime>("trap").fakeDeltaTime, 4);
    }

    [Fact]
    public void LeavingTheActivatorDarkensOrLightsAndQAndWDoItByHand()
    {
        Main01();
        var camera = Get<Camera>("camera");
        var zone = Get<MeccanicaBuio>("light zone");
        Play("LeftArrow x60", "x100");
        // The activator weight reads -1 after the walk left, and going back right returns it to 0,
        // which lights the level up again.
        Assert.Equal(-1, zone.weightActivators);
        Assert.True(camera.backgroundColor.b < 0.1f && RenderSettings.ambientLight.g < 0.1f);
        Assert.True(Get<Light>("dark lamp").intensity > 0.45f);
        Play("RightArrow x60", "x100");
        Assert.Equal(0, zone.weightActivators);
        Assert.True(camera.backgroundColor.b > 0.9f && RenderSettings.ambientLight.g > 0.55f);
        // Q darkens the level by hand and W lights it, each needing a hundred frames to settle.
        Play("Q", "x100");
        Assert.True(camera.backgroundColor.b < 0.1f);
        Play("W", "x100");
        Assert.True(camera.backgroundColor.b > 0.9f);
    }

    [Fact]
    public void ASlowsTheAxeAndSRestoresIt()
    {
        Main01();
        Play("x25");
        float normal = Program.Find("axe").transform.rotation.z;
        // The scene is restarted so that both runs begin with the axe at rest; with A held the axe
        // must end more than 0.03 further round in z than without it.
        Main01();
        Play("A x25");
        Assert.True(Program.Find("axe").transform.rotation.z > normal + 0.03f);
        Play("S");
        Assert.Equal(0.02f, Get<DictateTime>("trap").fakeDeltaTime, 4);
    }

    [Fact]
    public void TheDialogueSpotWritesItsPagesOnceWithTheInputOff()
    {
        Main01(14);
        var dialogue = Get<DialogueManager>("dialogue");
        var line = Get<LineToMesh>("line 1");
        Play("RightArrow x50");
        Assert.False(Get<InputControl>("level").enabled);
        Assert.Equal(0, Hero.horizontalSpeed);
        Assert.True(Program.Find("dialogue box").activeSelf);
        Play("x5");
        // Each letter is a quad of two triangles, six indices in all, so this counts the letters
        // written so far: at least one, but not the whole line after five frames.
        Assert.InRange(Get<MeshFilter>("line 1").sharedMesh.triangles.Length / 6, 1, 10);
        Play("x100");
        Assert.Equal(DialogueManager.DialogueState.Pause, dialogue.state);
        // Once all eleven letters of the page are written, the dialogue waits in Pause for Space.
        Assert.Equal(11, Get<MeshFilter>("line 1").sharedMesh.triangles.Length / 6);
        Play("Space");
        Assert.Equal("Hold Shift to change it.", line.toConvert);
        Play("x100", "Space");
        Assert.False(Program.Find("dialogue box").activeSelf);
        Assert.True(Get<InputControl>("level").enabled);

        // Walking back over the spot must not open the box a second time.
        Play("LeftArrow x40", "RightArrow x120");
        Assert.True(Get<InputControl>("level").enabled);
        Assert.False(Program.Find("dialogue box").activeSelf);
    }

    [Fact]
    public void TheStoryStartsByItselfAndEndsOnTheMenu()
    {
        Program.Start("story");
        Assert.True(Program.Find("dialogue box").activeSelf);
        // On a sheet twice as wide as high, the first letter, E, is the fifth of the top row.
        Get<LineToMesh>("line 1").textureSize = new Vector2(512, 256);
        Play("x150");
        // The story scene opens its dialogue by itself; after the first page and a Space it is
        // still the story, and one more Space loads the menu.
        Assert.Equal(new Vector2(0.25f, 0.875f), Get<MeshFilter>("line 1").sharedMesh.uv[0]);
        Play("Space", "x100");
        Assert.Equal("story", Application.loadedLevelName);
        Play("Space");
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void TheExitLoadsTheStory()
    {
        Main01(22);
        Play("RightArrow x60");
        Assert.Equal("story", Application.loadedLevelName);
    }

    [Fact]
    public void TheSceneryMoves()
    {
        Main01();
        Play("x50");
        // Fifty frames scroll the far layer to -0.2 and the near layer to -0.3, so the near layer
        // moves faster.
        Assert.Equal(-0.2f, Get<Renderer>("far layer").material.GetTextureOffset("_MainTex").x, 3);
        Assert.Equal(-0.3f, Get<Renderer>("near layer").material.GetTextureOffset("_MainTex").x, 3);
        // A w other than 1 means the rotation is no longer the identity, so each of these has
        // turned.
        Assert.NotEqual(1, Program.Find("ring 1").transform.rotation.w);
        Assert.NotEqual(1, Program.Find("ring 2").transform.rotation.w);
        Assert.NotEqual(1, Program.Find("jelly sphere").transform.rotation.w);
    }

    [Fact]
    public void StateMachinesTurnAwayStatesOutsideTheirSlots()
    {
        Main01();
        // Neither none nor numStates is a valid slot, so each machine stays where it was.
        Hero.ChangeState(States.none);
        Assert.Equal(States.idle, Hero.currentState);
        var mind = Get<SwitcherStateMachine>("mind");
        mind.ChangeState(MindStates.numStates);
        Assert.Equal(MindStates.IDLE, mind.currentState);
    }

    [Fact]
    public void RegeneratingByCheckpointActsOnlyWhileDead()
    {
        Main01(5);
        // While he is alive the call does nothing, so he stays at x 5; once dead, he returns to
        // the origin as idle.
        Hero.RegenerateByCheckpoint();
        Assert.Equal(5, At("hero").x);
        Hero.ChangeState(States.dead);
        Hero.RegenerateByCheckpoint();
        Assert.Equal(new Vector3(0, 0, 0), At("hero"));
        Assert.Equal(States.idle, Hero.currentState);
    }

    [Fact]
    public void TheCheckpointListIgnoresAStoredPositionAndReturnsTheNewest()
    {
        Main01();
        var saver = Get<CheckpointSaver>("hero");
        saver.CheckpointTriggered(Program.Find("checkpoint"));
        // The start point is already stored, so triggering it again adds nothing, and the
        // checkpoint at x 3 remains the newest entry.
        saver.CheckpointTriggered(Program.Find("start point"));
        Assert.Equal(new Vector3(3, 0, 0), saver.GetLastCheckpointPosition());
    }

    [Fact]
    public void GoingForwardWhileAPageIsWritingChangesNothing()
    {
        Program.Start("story");
        Play("x5");
        var dialogue = Get<DialogueManager>("dialogue");
        // GoForward still returns true, but the first page keeps writing and the line's text does
        // not change.
        Assert.True(dialogue.GoForward());
        Assert.Equal(DialogueManager.DialogueState.Play, dialogue.state);
        Assert.Equal("Every mind holds a level.", Get<LineToMesh>("line 1").toConvert);
    }
}
