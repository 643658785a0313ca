/*
 * Exercises level flow: player death and reload, clones, checkpoints kept across reloads, the end
 * and black-hole sequences, scene triggers, the pause menu, a countdown and falling menu items.
 * Level hooks sceneLoaded so that each load of its scene counts one and rebuilds the level's
 * objects into the shared fields. A reload by the game therefore shows up as a higher load count
 * and as new player and checkpoint references. Tests that skip Level read the active scene name
 * instead, which they expect to be empty until a scene load happens.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FlowTests : LevelTest
{
    /// <summary>
    /// Only loads of a scene named in a Level call are counted, and each such load adds one.
    /// </summary>
    int loads;
    PlayerController p;
    checkpoint cp;

    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>Builds the named scene on each of its loads, as the level would, and loads it.</summary>
    void Level(string name, System.Action build)
    {
        // The handler stays subscribed for the rest of the test, so every reload of the same name
        // rebuilds and counts again. A later Level call for another name adds a separate handler
        // that ignores this scene.
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == name) { loads++; build(); } };
        SceneManager.LoadScene(name);
        Frames(1);
    }

    static GameObject Hidden(string name)
    {
        GameObject go = Obj(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Trigger(string name, float x, float y, string tag = "Untagged")
    {
        GameObject go = Obj(name, x, y, tag);
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    static checkpoint Checkpoint(float x)
    {
        GameObject go = Trigger("Checkpoint", x, 1.49f, "checkpoint");
        go.AddComponent<MeshRenderer>();
        checkpoint c = go.AddComponent<checkpoint>();
        c.source = go.AddComponent<AudioSource>();
        (c.ungot, c.got, c.flickr, c.flickl, c.flick) = (Mat("ungot"), Mat("got"), Mat("r"), Mat("l"), Clip("flick"));
        return c;
    }

    /// <summary>
    /// At most 300 frames are stepped, stopping as soon as the condition holds. A condition that
    /// never holds just uses up the 300 frames.
    /// </summary>
    static void Until(System.Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++) Frames(1);
    }

    /// <summary>
    /// Counts how often the source played this clip, so a clip repeated after death would be
    /// caught.
    /// </summary>
    static int Count(AudioSource source, AudioClip clip) => source.played.Count(c => c == clip);

    [Fact]
    public void J5_a_hit_from_the_side_plays_the_hurt_clip_once_kicks_up_and_reloads_when_it_ends()
    {
        // The enemy block at x 3 is level with the player. Walking right therefore hits it from
        // the side, and the player is expected to be thrown above y 2.5 with its controls and
        // collider off.
        Level("L", () => { Block(0, 0, 60, 1); Block(3, 1.5f, 1, 2, "enemy"); p = Player(0, 1.6f); });
        PlayerController first = p;
        PlayerHealth health = p.GetComponent<PlayerHealth>();
        Frames(5);
        Assert.True(health.Source.isPlaying && health.Source.clip == health.Music);
        Press(20, "d");
        Assert.True(health.dying && !p.enabled && !p.GetComponent<BoxCollider2D>().enabled);
        Assert.True(p.transform.position.y > 2.5f);
        Frames(40);
        Assert.Equal(1, Count(health.Source, health.Hurt));
        Assert.Equal(1, loads);
        // While the time scale is 0, no reload happens over 60 frames, which shows the delay
        // before reloading runs on scaled time. With the scale back to 1, the reload arrives
        // within 70 frames and replaces the first player.
        Time.timeScale = 0;
        Frames(60);
        Assert.Equal(1, loads);
        Time.timeScale = 1;
        Frames(70);
        Assert.Equal(2, loads);
        Assert.True(first == null && p != null);
    }

    [Fact]
    public void Hurt_by_Ouch_anywhere_by_enemy_or_shell_only_below_its_y_plus_1_25_and_by_nothing_else()
    {
        // Each call resets the engine and rebuilds a small level, then places a trigger below the
        // resting player's y of 1.49. Enemy and shell hurt only when the player's y is below the
        // trigger's y plus 1.25. For example, with 1.2 below, 1.49 < 0.29 + 1.25 and the player is
        // hurt. With 1.3 below, 1.49 > 0.19 + 1.25 and the player is not hurt.
        bool Hurts(string tag, float below)
        {
            Engine.Reset();
            Block(0, 0, 9, 1);
            p = Player(0, 1.49f);
            Frames(2);
            // The trigger appears after the player has settled, so only the overlap it creates
            // decides the outcome.
            Trigger("Thing", 0, 1.49f - below, tag);
            Frames(2);
            return p.GetComponent<PlayerHealth>().dying;
        }
        Assert.True(Hurts("Ouch", 1.5f));
        Assert.True(Hurts("enemy", 1.2f));
        Assert.False(Hurts("enemy", 1.3f));
        Assert.True(Hurts("shell", 1.2f));
        Assert.False(Hurts("pickup", 0));
    }

    [Fact]
    public void J6_a_cherry_makes_a_second_working_player_and_goes()
    {
        Block(0, 0, 60, 1);
        Player(0, 1.6f);
        // The cherry is placed in the player's path. After it is collected, two Player-tagged
        // objects exist, the cherry is gone, and both players walk right more than 2 units and
        // report a clone count of 2.
        GameObject cherry = Trigger("Cherry", 2, 1.5f);
        cherry.AddComponent<cherry>();
        Press(20, "d");
        Frames(30);
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        Assert.Equal(2, players.Length);
        Assert.True(cherry == null);
        float[] xs = players.Select(go => go.transform.position.x).ToArray();
        Press(20, "d");
        for (int i = 0; i < 2; i++)
        {
            Assert.True(players[i].transform.position.x > xs[i] + 2);
            Assert.Equal(2, players[i].GetComponent<PlayerHealth>().PClones);
        }
    }

    [Fact]
    public void Clones_below_Plane_just_go_the_last_player_dies_and_playercheck_reloads_when_none_is_left()
    {
        PlayerController b = null;
        // Clone b starts at x 10 over nothing and falls, and it must be destroyed with its music
        // still set. The main player walks off the 4-wide ground, dies once with one hurt clip,
        // and the level reloads within 70 more frames.
        Level("L", () => { Block(0, 0, 4, 1); Trigger("Acid", 10, -5, "Ouch"); p = Player(0, 1.6f); b = Player(10, 1.6f); });
        PlayerHealth health = p.GetComponent<PlayerHealth>(), clone = b.GetComponent<PlayerHealth>();
        Frames(150);
        Assert.True(b == null && clone.Source.clip == clone.Music);
        Assert.False(health.dying);
        Press(20, "d");
        Frames(80);
        Assert.True(health.dying && p != null);
        Assert.Equal(1, Count(health.Source, health.Hurt));
        Assert.Equal(1, loads);
        Frames(70);
        Assert.Equal(2, loads);

        // Two players start at y 5 with no ground under them. After 90 frames exactly one is left
        // and it is dying, with the new scene loaded once, which makes the total 3.
        Level("Two", () => { Obj("Check").AddComponent<playercheck>(); Player(0, 5); Player(3, 5); });
        Frames(90);
        GameObject last = GameObject.FindGameObjectsWithTag("Player").Single();
        Assert.True(last.GetComponent<PlayerHealth>().dying && loads == 3);
        // Destroying the last player leaves none, and playercheck is expected to trigger another
        // load within two frames.
        Object.Destroy(last);
        Frames(2);
        Assert.Equal(4, loads);
    }

    [Fact]
    public void J7_a_got_checkpoint_flickers_survives_the_reload_and_puts_player_and_camera_on_itself()
    {
        GameObject cam = null;
        Level("L", () =>
        {
            Block(0, 0, 60, 1);
            Block(8, 1.5f, 1, 2, "Ouch");
            p = Player(0, 1.6f);
            cam = Obj("Camera", 0, 0, "MainCamera");
            cam.transform.position = new Vector3(0, 0, -10);
            cp = Checkpoint(4);
        });
        checkpoint kept = cp;
        // Walking right for 45 frames passes the checkpoint at x 4 and reaches the Ouch block at x
        // 8.
        Press(45, "d");
        Assert.True(kept.gotted);
        Until(() => loads == 2);
        // After the reload, the rebuilt player stands exactly on the checkpoint. The camera sits 2
        // units above it and keeps its z of -10, giving (4, 3.49, -10).
        Assert.True(new Vector3(4, 1.49f, 0) == p.transform.position);
        Assert.True(new Vector3(4, 3.49f, -10) == cam.transform.position);
        Frames(30);
        // Only the kept checkpoint object remains, because the rebuilt copy is gone. It still
        // shows the got material and has played its flick clip.
        Assert.Same(kept.gameObject, GameObject.FindGameObjectsWithTag("checkpoint").Single());
        Assert.Same(kept.got, kept.GetComponent<MeshRenderer>().material);
        Assert.Contains(kept.flick, kept.source.played);
        Assert.Equal(4, p.transform.position.x, 3);
        Assert.True(p.isGrounded);
    }

    [Fact]
    public void Only_the_first_checkpoint_is_kept_and_one_not_got_leaves_the_player_at_the_start()
    {
        // With two checkpoints built, one frame later only the first remains. The Ouch block at x
        // -3 lets the player die without reaching it.
        Level("L", () => { Block(0, 0, 60, 1); Block(-3, 1.5f, 1, 2, "Ouch"); p = Player(0, 1.6f); cp = Checkpoint(4); Checkpoint(8); });
        checkpoint kept = cp;
        Frames(1);
        Assert.Same(kept.gameObject, GameObject.FindGameObjectsWithTag("checkpoint").Single());
        // The player walks left into the Ouch block without getting the checkpoint, so after the
        // reload it starts at the level's x 0. The kept checkpoint is still the only one.
        Press(20, "a");
        Until(() => loads == 2);
        Assert.Equal(0, p.transform.position.x);
        Frames(1);
        Assert.Same(kept.gameObject, GameObject.FindGameObjectsWithTag("checkpoint").Single());
    }

    [Fact]
    public void J25_the_end_ball_freezes_time_plays_the_end_clip_and_loads_the_next_scene_after_12_unscaled_seconds()
    {
        Block(0, 0, 60, 1);
        p = Player(0, 1.6f);
        AudioSource source = p.GetComponent<AudioSource>();
        endball end = Trigger("End", 3, 1.5f).AddComponent<endball>();
        (end.endscreen, end.text, end.endfade, end.clip, end.scenename) = (Hidden("Screen"), Hidden("Text"), Hidden("Fade"), Clip("win", 20), "Next");
        Input.Hold("d");
        Until(() => end.win);
        float x = p.transform.position.x;
        // Because time is frozen, these long frames measure unscaled time. The screen is on by 3.9
        // s, the text appears between 3.9 and 4.1 s, the fade between 8.9 and 9.1 s, and Next
        // loads between 11.9 and 12.1 s.
        Frames(1, 3.9f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(x, p.transform.position.x);
        Assert.Equal(-5, p.transform.position.z);
        Assert.True(source.clip == end.clip && source.isPlaying && end.endscreen.activeSelf);
        Assert.False(end.text.activeSelf);
        Frames(1, 0.2f);
        Assert.True(end.text.activeSelf);
        Frames(1, 4.8f);
        Assert.False(end.endfade.activeSelf);
        Frames(1, 0.2f);
        Assert.True(end.endfade.activeSelf);
        Frames(1, 2.8f);
        Assert.Equal("", Scene);
        Frames(1, 0.2f);
        Assert.Equal("Next", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void J26_the_black_hole_pulls_in_spins_and_shrinks_the_player_not_a_crate_then_fades_and_loads_Menu()
    {
        Block(0, 0, 60, 1);
        p = Player(0, 1.6f);
        GameObject hole = Obj("Hole", 4, 1.5f, width: 3, height: 3);
        hole.AddComponent<CircleCollider2D>().isTrigger = true;
        Blackhole pull = hole.AddComponent<Blackhole>();
        (pull.source, pull.sound, pull.fade) = (hole.AddComponent<AudioSource>(), Clip("pull"), Hidden("Fade"));
        Crate(5, 3);
        // For 40 frames only the crate is near the hole, and the ending must not start. The player
        // walking right then sets it off.
        Frames(40);
        Assert.False(pull.ending);
        Input.Hold("d");
        Until(() => pull.ending);
        Input.Release("d");
        Assert.Contains(pull.sound, pull.source.played);
        Frames(60);
        Assert.True((p.transform.position - hole.transform.position).magnitude < 0.05f);
        Assert.True(p.transform.localScale.magnitude < 0.05f && p.transform.rotation != Quaternion.identity);
        // Counting from here, the fade appears between 1.9 and 2.1 s, and Menu loads between 3.9
        // and 4.0 s.
        Frames(1, 1.9f);
        Assert.False(pull.fade.activeSelf);
        Frames(1, 0.2f);
        Assert.True(pull.fade.activeSelf);
        Frames(1, 1.8f);
        Assert.Equal("", Scene);
        Frames(1, 0.1f);
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void J27_falling_below_Plane_any_entry_into_OOF_the_Load_flag_and_the_key_each_load_their_scene()
    {
        // The crate has no ground under it. It falls past -5 and loads Fell between frame 50 and
        // frame 70.
        Crate(0, 0).gameObject.AddComponent<FallActivator>().LevelName = "Fell";
        Object.FindObjectOfType<FallActivator>().Plane = -5;
        Frames(50);
        Assert.Equal("", Scene);
        Frames(20);
        Assert.Equal("Fell", Scene);

        Trigger("OOF", 0, -3).AddComponent<OOFTrigger>();
        // An untagged crate falling through the OOF trigger still loads its scene, so the tag does
        // not matter.
        Crate(0, 0, "Untagged");
        Frames(40);
        Assert.Equal("Level11FallShort", Scene);

        AnimationLevel animation = Obj("Animation").AddComponent<AnimationLevel>();
        animation.LevelName = "Animated";
        Frames(2);
        // Two frames pass with the flag off and no load, then setting Load makes the load happen
        // within one frame.
        animation.Load = true;
        Frames(1);
        Assert.Equal("Animated", Scene);

        loadonbutton button = Obj("Button").AddComponent<loadonbutton>();
        (button.input, button.scene) = ("r", "Pressed");
        // A key other than the configured r leaves the scene unchanged.
        Press(1, "e");
        Assert.Equal("Animated", Scene);
        Press(1, "r");
        Assert.Equal("Pressed", Scene);
    }

    [Fact]
    public void J28_escape_pauses_physics_and_music_and_resumes_r_reloads_and_e_loads_Menu_only_while_paused()
    {
        pause menu = null;
        Level("L", () => { p = Player(0, 5); menu = Obj("Pause").AddComponent<pause>(); menu.menu = Obj("Menu"); });
        AudioSource music = p.GetComponent<AudioSource>();
        Frames(5);
        Press(1, "escape");
        Frames(1);
        float y = p.transform.position.y;
        Frames(10);
        Assert.True(Time.timeScale == 0 && menu.menu.activeSelf && !music.isPlaying);
        Assert.Equal(y, p.transform.position.y);
        Press(1, "escape");
        Frames(1);
        Assert.True(Time.timeScale == 1 && !menu.menu.activeSelf && music.isPlaying);
        Assert.True(p.transform.position.y < y);
        // While the game is not paused, r and e do nothing, and the load count stays at 1.
        Press(1, "r");
        Press(1, "e");
        Assert.True(loads == 1 && Scene == "L");
        Press(1, "escape");
        // While paused, r reloads and e loads Menu, and each leaves the time scale back at 1.
        Press(1, "r");
        Assert.True(loads == 2 && Time.timeScale == 1);
        Press(1, "escape");
        Press(1, "e");
        Assert.True(Scene == "Menu" && Time.timeScale == 1);
    }

    [Fact]
    public void J29_the_countdown_shows_the_time_then_closes_the_door_fades_and_loads_5_s_later()
    {
        GameObject clock = Obj("Clock");
        TextMesh text = clock.AddComponent<TextMesh>();
        Hollytimer timer = clock.AddComponent<Hollytimer>();
        (timer.opendoor, timer.closedoor, timer.fade, timer.scene) = (Obj("Open"), Obj("Closed"), Hidden("Fade"), "Next");
        // The display starts at Time: 60 and reads Time: 0 at 59.9 s. At 60 s the open door goes,
        // the closed door and the fade appear, and Next loads between 4.8 and 5.0 s later.
        Frames(1);
        Assert.Equal("Time: 60", text.text);
        Assert.False(timer.closedoor.activeSelf);
        Frames(1, 59.9f);
        Assert.Equal("Time: 0", text.text);
        Assert.True(timer.opendoor.activeSelf && !timer.fade.activeSelf);
        Frames(1, 0.1f);
        Assert.True(!timer.opendoor.activeSelf && timer.closedoor.activeSelf && timer.fade.activeSelf);
        Frames(1, 4.8f);
        Assert.Equal("", Scene);
        Frames(1, 0.2f);
        Assert.Equal("Next", Scene);
    }

    [Fact]
    public void J35_menu_items_fall_show_their_fade_only_below_the_plane_then_quit_or_load_after_their_time()
    {
        int quits = 0;
        Application.quitting += () => quits++;
        Rigidbody2D level = Crate(0, 0), exit = Crate(5, 0);
        loadscenemenu load = level.gameObject.AddComponent<loadscenemenu>();
        (load.scene, load.fade, load.plane, load.time, load.fallingmat) = ("Level1", Hidden("Fade"), -2, 0.5f, Mat("falling"));
        ExitMenu quit = exit.gameObject.AddComponent<ExitMenu>();
        (quit.fade, quit.plane, quit.time) = (Hidden("Fade"), -2, 0.2f);
        // Both crates fall from y 0 with no ground under them. At 30 frames, only the falling
        // material is showing. By 60 frames both have passed the -2 plane, so both fades are on
        // and quitting has been raised. Level1 loads within 20 more frames.
        Frames(30);
        Assert.Same(load.fallingmat, level.GetComponent<MeshRenderer>().material);
        Assert.True(quits == 0 && !quit.fade.activeSelf && !load.fade.activeSelf);
        Frames(30);
        Assert.True(quits > 0 && quit.fade.activeSelf && load.fade.activeSelf);
        Assert.Equal("", Scene);
        Frames(20);
        Assert.Equal("Level1", Scene);
    }
}
