using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a clean engine stand-in and builds a level's objects as the editor would:
/// GameObjects, components, fields set, then frames stepped.
/// </summary>
public abstract class LevelTest
{
    /// <summary>What the scripts wrote to the console.</summary>
    protected readonly StringWriter log = new StringWriter();

    protected LevelTest()
    {
        Engine.Reset();
        Console.SetOut(log);
    }

    protected static GameObject Obj(string name, float x = 0, float y = 0, string tag = "Untagged", float width = 1, float height = 1)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        go.transform.localScale = new Vector3(width, height, 1);
        return go;
    }

    /// <summary>A solid box with no body, such as ground or a wall.</summary>
    protected static GameObject Block(float x, float y, float width, float height, string tag = "Untagged")
    {
        GameObject block = Obj("Block", x, y, tag, width, height);
        block.AddComponent<BoxCollider2D>();
        return block;
    }

    /// <summary>A dynamic 1 by 1 box.</summary>
    protected static Rigidbody2D Crate(float x, float y, string tag = "pickup")
    {
        GameObject crate = Block(x, y, 1, 1, tag);
        crate.AddComponent<MeshRenderer>();
        return crate.AddComponent<Rigidbody2D>();
    }

    protected static Material Mat(string name) => new Material(name);

    protected static AudioClip Clip(string name, float seconds = 1) => AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);

    protected static void Frames(int count, float deltaTime = 1f / 60)
    {
        for (int i = 0; i < count; i++) Engine.Step(deltaTime);
    }

    /// <summary>Holds the keys for the given frames, then lets them go.</summary>
    protected static void Press(int frames, params string[] keys)
    {
        foreach (string key in keys) Input.Hold(key);
        Frames(frames);
        foreach (string key in keys) Input.Release(key);
    }

    /// <summary>
    /// The player as a level has it: 2 by 2 scale, a 0.5 by 1 box, body, renderer, audio, controls,
    /// health with its music, and a child tagged "target" for the camera.
    /// </summary>
    protected static PlayerController Player(float x, float y)
    {
        GameObject player = Obj("Player", x, y, "Player", 2, 2);
        player.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 1);
        player.AddComponent<Rigidbody2D>().gravityScale = 3;
        player.AddComponent<MeshRenderer>();
        AudioSource source = player.AddComponent<AudioSource>();
        source.loop = true;
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.InitialJumpPower = 12;
        controller.playerJumpPower = 30;
        controller.jumpTime = 0.3f;
        controller.jumpsound = Clip("jump");
        PlayerHealth health = player.AddComponent<PlayerHealth>();
        health.Source = source;
        health.Plane = -20;
        health.Hurt = Clip("hurt");
        health.Music = Clip("music", 100);
        Obj("target", x, y, "target").transform.parent = player.transform;
        return controller;
    }
}
