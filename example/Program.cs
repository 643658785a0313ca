// The start: does the engine's part for one small level. It builds the level from the game's own
// scripts each time the scene loads (at the start and on every reload), then reads the keys held in
// each frame from standard input, one line a frame (such as "d space"), steps one 1/60 s frame a
// line, and prints the position and ground state of the current scene's player.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static GameObject Box(string name, float x, float y, float width, float height, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        go.transform.localScale = new Vector3(width, height, 1);
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);

    static void BuildLevel()
    {
        Box("Ground", 10, 0, 40, 1);

        GameObject player = Box("Player", 0, 1.5f, 2, 2, "Player");
        player.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 1);
        player.AddComponent<Rigidbody2D>().gravityScale = 3;
        player.AddComponent<MeshRenderer>();
        AudioSource source = player.AddComponent<AudioSource>();
        source.loop = true;
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.InitialJumpPower = 12;
        controller.playerJumpPower = 30;
        controller.jumpTime = 0.3f;
        controller.jumpsound = Clip("jump", 0.3f);
        PlayerHealth health = player.AddComponent<PlayerHealth>();
        (health.Source, health.Plane, health.Hurt, health.Music) = (source, -10, Clip("hurt", 1), Clip("music", 60));
        playeranims anims = player.AddComponent<playeranims>();
        anims.player = player;
        anims.delay = 1;
        (anims.standing, anims.jump) = (new Material("standing"), new Material("jump"));
        (anims.running1, anims.running2, anims.running3, anims.running4) =
            (new Material("running1"), new Material("running2"), new Material("running3"), new Material("running4"));
        var target = new GameObject("Target") { tag = "target" };
        target.transform.position = player.transform.position;
        target.transform.parent = player.transform;

        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 1.5f, -10);
        camera.AddComponent<Camera>();
        CameraSystem follow = camera.AddComponent<CameraSystem>();
        (follow.xMin, follow.xMax, follow.yMin, follow.yMax) = (0, 20, 0, 10);

        Box("Wall", 30, 2, 1, 3);
        GameObject walker = Box("Walker", 27, 1, 1, 1, "enemy");
        walker.AddComponent<Rigidbody2D>();
        walker.AddComponent<MeshRenderer>();
        Enemy enemy = walker.AddComponent<Enemy>();
        (enemy.enemySpeed, enemy.xMoveDirection) = (2, 1);
        (enemy.walk1, enemy.walk2, enemy.dead) = (new Material("walk1"), new Material("walk2"), new Material("dead"));

        GameObject block = Box("QuestionBlock", 13.5f, 6.5f, 1, 1);
        block.AddComponent<MeshRenderer>();
        QuestionBlock question = block.AddComponent<QuestionBlock>();
        question.usedmat = new Material("used");
        question.item = Box("Mushroom", 13.5f, 6.5f, 1, 1, "pickup");
    }

    static void Main()
    {
        // The level is loaded at the end of the first frame, as the engine loads a scene.
        SceneManager.sceneLoaded += (scene, mode) => BuildLevel();
        SceneManager.LoadScene("Level");

        int frame = 0;
        for (string line; (line = Console.ReadLine()) != null;)
        {
            string[] keys = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            foreach (string key in new[] { "a", "d", "w", "s", "space", "left shift", "Run" })
                if (keys.Contains(key == "left shift" ? "shift" : key)) Input.Hold(key);
                else Input.Release(key);
            Engine.Step(1f / 60);
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            Console.WriteLine($"frame {++frame}: player {player.transform.position} grounded {player.GetComponent<PlayerController>().isGrounded}");
        }
    }
}
