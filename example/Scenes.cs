// The host's part: the scenes that the game's scripts expect, built in code in their plainest form,
// with blank placeholders for the art. The scripts do the work; this only places and wires them.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    /// <summary>The objects of the scene loaded last, by name, hidden ones included.</summary>
    public static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

    static readonly int ground = LayerMask.NameToLayer("Ground");

    public static void Register()
    {
        Engine.AddScene("menu", Menu);
        Engine.AddScene("main01", Main01);
        Engine.AddScene("story", Story);
    }

    static void Menu()
    {
        named.Clear();
        Make("start", 0, 1).AddComponent<StartGame>();
        var panel = Make("credits panel", 0, 0);
        panel.SetActive(false);
        Make("credits", 0, -1).AddComponent<CreditsShow>().go = panel;
    }

    static void Story()
    {
        named.Clear();
        Dialogue();
        var story = Make("story", 0, 0).AddComponent<ForceStartDialogue>();
        story.dial = new[] { "Every mind holds a level.", "You changed this one.", "The end." };
        story.levelToLoad = "menu";
    }

    /// <summary>
    /// One stretch of level. The hero starts at x 0 on the floor (top at y 0). Left: the light activator
    /// (x -3), the low ceiling (x -9 to -6), the wall (x -12). Right: the checkpoint (x 3), the handle
    /// high at x 6.3, the gap (x 10 to 12) with the hazard in it and the jelly's bridge over it, then the
    /// dialogue spot (x 16) and the exit (x 25). The other level parts stand past the exit.
    /// </summary>
    static void Main01()
    {
        named.Clear();
        var level = Make("level", 0, 0, null, "Level");
        level.AddComponent<LevelChanger>();
        var input = level.AddComponent<InputControl>();

        var hero = Make("hero", 0, 0, null, "Stocazzo");
        var movement = hero.AddComponent<CharacterMovement>();
        movement.animationCaller = Make("hero model", 0, 0, hero.transform).AddComponent<Animation>();
        var detector = hero.AddComponent<CharacterCollisionDetector>();
        detector.characterHeight = 1;
        detector.characterWidth = 0.5f;
        detector.grabVerticalPercentage = 100;
        hero.AddComponent<CheckpointSaver>().startCheckpoint = Make("start point", 0, 0);
        var glide = hero.AddComponent<ReturnToLastCheckpoint>();
        glide.returnInSeconds = 1;
        glide.toDisable = new MonoBehaviour[] { input };
        Box(hero, 0.5f, 1, 0.5f);
        hero.AddComponent<Rigidbody>();
        input.character = hero;

        Ground("floor", -13, 10, -1, 0);
        Ground("floor beyond", 12, 30, -1, 0);
        Ground("wall", -13, -12, 0, 4);
        Ground("ceiling", -9, -6, 1.6f, 2.6f);

        var checkpoint = Make("checkpoint", 3, 0, null, "Checkpoint");
        Box(checkpoint, 1, 2, 1, true);
        var rotator = checkpoint.AddComponent<CheckpointRotator>();
        rotator.firstRing = Make("ring 1", 3, 1, checkpoint.transform).transform;
        rotator.firstRingSpeed = 90;
        rotator.secondRing = Make("ring 2", 3, 1, checkpoint.transform).transform;
        rotator.secondRingSpeed = 60;
        Box(Make("hazard", 11, -2, null, "Dead"), 2, 3.4f, 0, true);

        var spot = Make("dialogue spot", 16, 0);
        Box(spot, 1, 2, 1, true);
        spot.AddComponent<DialogueTrigger>().dialogueHere = new[] { "Where am I?", "This is your mind.", "Hold Shift to change it." };
        Dialogue();
        var exit = Make("exit", 25, 0);
        Box(exit, 1, 2, 1, true);
        exit.AddComponent<LevelLoaderScript>().toLoad = "story";

        // Leaving the activator to its left darkens the scene; to its right lights it again.
        var lights = Make("light zone", -3, 0, level.transform, "Light");
        var buio = lights.AddComponent<MeccanicaBuio>();
        buio.currCamera = Make("camera", 0, 0).AddComponent<Camera>();
        buio.currCamera.backgroundColor = new Color(0.5f, 0.7f, 1, 1);
        RenderSettings.ambientLight = new Color(0.6f, 0.6f, 0.6f, 1);
        buio.activatedLighs = new[] { Lamp("dark lamp", 0) };
        buio.deactivatedLighs = new[] { Lamp("day lamp", 0.5f) };
        var activator = Make("light activator", -3, 0, lights.transform);
        Box(activator, 0.5f, 3, 1.5f, true);
        activator.AddComponent<LightActivatorScript>();

        var bridge = Make("bridge", 0, -100);
        bridge.layer = ground;
        Paint(bridge, new Color(0.2f, 0.5f, 1, 1));
        Box(bridge, 2, 0.5f, -0.25f).enabled = false;
        var jelly = Make("jelly", 11.65f, -0.35f, level.transform, "Jelly");
        jelly.AddComponent<MeccanicaAcqua>().ponte = bridge;
        var spin = jelly.AddComponent<JellyAnimation>();
        spin.animableSphere = Make("jelly sphere", 11.65f, -0.35f, jelly.transform).transform;
        spin.rotationPerSecond = 90;

        var chasm = Make("chasm", 40, 0, level.transform, "Burrone");
        var expander = chasm.AddComponent<BurroneExpander>();
        expander.centerPiece = Make("chasm tile", 40, 0, chasm.transform);
        expander.centerPiece.AddComponent<CenterTileAttribute>().xSize = 1;
        expander.expansion = Make("expansion", 40, 0, chasm.transform).transform;
        expander.baseTile = Make("chasm end", 40, 0, chasm.transform).transform;
        expander.piecesToAdd = 3;

        var obstacle = Make("obstacle", 45, 0, level.transform, "Obstacle");
        obstacle.AddComponent<MeccanicaOstacolo>();
        Make("pali", 45, 0, obstacle.transform);

        var ghost = Make("ghost", 50, 0, level.transform, "Enemy");
        var fantasmino = ghost.AddComponent<FantasminoMind>();
        fantasmino.buono = new Material { color = new Color(1, 1, 1, 1) };
        fantasmino.cattivo = new Material { color = new Color(1, 0, 0, 1) };
        fantasmino.animator = ghost.AddComponent<Animation>();
        fantasmino.ps = ghost.AddComponent<ParticleSystem>();
        fantasmino.mr = ghost.AddComponent<SkinnedMeshRenderer>();
        fantasmino.mr.sharedMaterial = fantasmino.cattivo;
        Box(Make("ghost touch", 50, 0, ghost.transform, "Dead"), 1, 1, 0.5f, true);

        var tunnel = Make("tunnel", 55, 0, level.transform, "Tunnel").AddComponent<TunnelRiser>();
        tunnel.yRise = 2;
        tunnel.timeToRise = 1;

        var handle = Make("handle", 6.3f, 3, level.transform, "Handle");
        Box(handle, 1, 2, 0, true);
        var extractor = handle.AddComponent<HandleExtractor>();
        extractor.SPEED = 2;
        extractor.rightSide = true;
        extractor.extractionDeltaX = 1;

        var trap = Make("trap", 60, 3, level.transform, "Trap");
        var dictate = trap.AddComponent<DictateTime>();
        dictate.standardMultiplier = 1;
        dictate.slowmodeMultiplier = 0.5f;
        Make("axe", 60, 3, trap.transform).AddComponent<AxeMovement>().dictate = dictate;

        // The wheel's up points at -z, so the stick (h, 0, -v) picks slot 0 with Up and goes clockwise.
        var mind = Make("mind", 0, 5);
        mind.AddComponent<SwitcherStateMachine>();
        var wheel = Make("wheel", 0, 5, mind.transform);
        wheel.transform.rotation = Quaternion.AngleAxis(-90, Vector3.right);
        var switcher = wheel.AddComponent<Switcher>();
        switcher.ability = Make("ability icon", 0, 5);
        switcher.ability.AddComponent<MeshFilter>().sharedMesh = new Mesh { uv = new Vector2[4] };
        switcher.num_ability = 8;
        switcher.numberOfSprites = 16;
        switcher.textureSize = new Vector2(512, 128);
        switcher.spriteSize = new Vector2(64, 64);
        switcher.spritePerRow = 8;
        input.switcher = switcher;

        var background = Make("background", 0, 0).AddComponent<BackgroundScript>();
        background.layer1 = Paint(Make("far layer", 0, 0), new Color(0.3f, 0.3f, 0.5f, 1)).gameObject;
        background.layer2 = Paint(Make("near layer", 0, 0), new Color(0.4f, 0.4f, 0.6f, 1)).gameObject;
    }

    /// <summary>The dialogue manager, with its two lines of letters and its hidden box.</summary>
    static void Dialogue()
    {
        var box = Make("dialogue box", 0, -3);
        box.SetActive(false);
        var manager = Make("dialogue", 0, -3, null, "DialogueManager").AddComponent<DialogueManager>();
        manager.letterPerSecond = 20;
        manager.background = box;
        for (int k = 1; k <= 2; k++)
        {
            var line = Make("line " + k, -4, -2.4f - 0.6f * k, manager.transform);
            line.AddComponent<MeshFilter>();
            var text = line.AddComponent<LineToMesh>();
            text.toConvert = "";
            text.letterSize = 0.5f;
            text.spriteSize = new Vector2(32, 32);
            text.textureSize = new Vector2(256, 256);
            text.spritePerRow = 8;
            text.numberOfSprites = 56;
        }
    }

    static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        go.transform.parent = parent;
        named[name] = go;
        return go;
    }

    /// <summary>A box collider of width by height whose centre is centreY above the object.</summary>
    static Collider Box(GameObject go, float width, float height, float centreY, bool trigger = false)
    {
        var box = go.AddComponent<Collider>();
        box.size = new Vector3(width, height, 0);
        box.center = new Vector3(0, centreY, 0);
        box.isTrigger = trigger;
        return box;
    }

    static void Ground(string name, float left, float right, float bottom, float top)
    {
        var go = Make(name, (left + right) / 2, (bottom + top) / 2);
        go.layer = ground;
        Box(go, right - left, top - bottom, 0);
    }

    static Renderer Paint(GameObject go, Color color)
    {
        var renderer = go.AddComponent<Renderer>();
        renderer.sharedMaterial = new Material { color = color };
        return renderer;
    }

    static Light Lamp(string name, float intensity)
    {
        var lamp = Make(name, -8, 3).AddComponent<Light>();
        lamp.intensity = intensity;
        return lamp;
    }
}
