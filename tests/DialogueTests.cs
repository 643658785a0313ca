/*
 * Drives the dialogue pieces with frames and key presses and checks what they show. The pieces
 * covered are the talk trigger, the cutscene chain that hands control from object to object, the
 * animated portrait and the zone that shows an action. Static helpers build the dialogue box, a
 * trigger spot standing on ground, and objects that start inactive. Each test places the player or
 * a crate, steps frames, then asserts texts, active flags, materials and the active scene name.
 * Tests that talk build the box before anything else.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DialogueTests : LevelTest
{
    /// <summary>
    /// Objects made inactive here are the ones a script is expected to switch on, so an assertion
    /// that activeSelf is true shows the script acted.
    /// </summary>
    static GameObject Off(string name, float y = 0)
    {
        GameObject go = Obj(name, 0, y);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Every dialogue uses the speaker name Bob and the face material, and J30 reads both back from
    /// the box's name text and portrait renderer.
    /// </summary>
    static Dialogue Lines(params string[] lines) => new Dialogue { name = "Bob", icon1 = Mat("face"), sentences = lines };

    /// <summary>
    /// The tests expect this to read empty after a fade starts and before the named scene has
    /// loaded.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// The box has two text meshes, an animator whose IsOpen flag the tests read, and a portrait
    /// with its own renderer so its material can be compared with the dialogue's icon.
    /// </summary>
    static DialogueManager Box()
    {
        DialogueManager box = Obj("Box").AddComponent<DialogueManager>();
        (box.nameText, box.dialogueText) = (Obj("Name").AddComponent<TextMesh>(), Obj("Text").AddComponent<TextMesh>());
        box.anim = box.gameObject.AddComponent<Animator>();
        box.icon = Obj("Face").AddComponent<dialogueimageanimate>();
        box.icon.gameObject.AddComponent<MeshRenderer>();
        return box;
    }

    /// <summary>Ground and a 3 by 2 trigger on it at x 0, holding T.</summary>
    static T Spot<T>() where T : MonoBehaviour, new()
    {
        Block(0, 0, 40, 1);
        // The spot sits at y 1.5 above the 40-wide ground, so a player or crate placed at x
        // between -1 and 1 and y 1.5 overlaps its 3 by 2 area.
        GameObject spot = Obj("Spot", 0, 1.5f, "Untagged", 3, 2);
        spot.AddComponent<BoxCollider2D>().isTrigger = true;
        return spot.AddComponent<T>();
    }

    static DialougueTrigger Talker(params string[] lines)
    {
        // The prompt starts inactive, so seeing it active proves the player's arrival switched it
        // on.
        DialougueTrigger talk = Spot<DialougueTrigger>();
        (talk.dialogue, talk.prompt) = (Lines(lines), Off("Prompt"));
        return talk;
    }

    [Fact]
    public void J30_talk_reads_three_lines_closes_without_harm_then_fades_and_loads()
    {
        var box = Box();
        DialougueTrigger talk = Talker("Hi there", "Go on", "Bye");
        dialoguetriggerfade fade = talk.gameObject.AddComponent<dialoguetriggerfade>();
        (fade.fade, fade.level) = (Off("Fade"), "Next");
        // The player is placed inside the trigger, and five frames give the prompt time to appear.
        Player(0, 1.5f);
        Frames(5);
        Assert.True(talk.prompt.activeSelf);

        // One return opens the box with the name and face and only the letter H typed. Three more
        // frames show Hi, so the text is expected to appear a letter at a time.
        Press(1, "return");
        Assert.True(box.open && box.anim.GetBool("IsOpen"));
        Assert.Equal("Bob", box.nameText.text);
        Assert.Same(talk.dialogue.icon1, box.icon.GetComponent<MeshRenderer>().material);
        Assert.Equal("H", box.dialogueText.text);
        Frames(3);
        Assert.Equal("Hi", box.dialogueText.text);
        // Each line gets 30 frames to finish typing before return advances it. The 30 frames after
        // the press let the next line type out in full.
        foreach (string line in new[] { "Go on", "Bye" })
        {
            Frames(30);
            Press(1, "return");
            Frames(30);
            Assert.Equal(line, box.dialogueText.text);
        }
        // Return after the last line closes the box and switches the fade on. The extra press
        // after closing and the log check show nothing throws. The scene still reads empty after
        // 240 frames and is Next 30 frames later.
        Press(1, "return");
        Assert.False(box.open || box.anim.GetBool("IsOpen"));
        Assert.True(fade.fade.activeSelf);
        Frames(30);
        Press(1, "return");
        Frames(240);
        Assert.Equal("", Scene);
        Frames(30);
        Assert.Equal("Next", Scene);
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void Talk_counts_only_the_player_waits_out_the_cooldown_and_closes_on_leaving()
    {
        var box = Box();
        DialougueTrigger talk = Talker("One more", "Two", "Three");
        // A pickup-tagged crate inside the trigger must neither show the prompt nor open the box
        // on return.
        Crate(1, 1.5f);
        Frames(5);
        Press(1, "return");
        Assert.False(talk.prompt.activeSelf || box.open);

        Player(-1, 1.5f);
        Frames(5);
        // The second return comes five frames after the first. Because the text later reads the
        // first line, that press was ignored by the cooldown instead of advancing.
        Press(1, "return");
        Frames(5);
        Press(1, "return");
        Frames(30);
        Assert.Equal("One more", box.dialogueText.text);

        Press(20, "a");
        Assert.False(talk.prompt.activeSelf || box.open || box.anim.GetBool("IsOpen"));
        Frames(30);
        Assert.Equal("Three", box.dialogueText.text);
    }

    [Fact]
    public void J31_cutscene_hands_on_through_timer_enable_action_camera_fade_and_load()
    {
        var box = Box();
        Block(0, 0, 10, 1);
        // All chain objects except the actor and camera start inactive, so each stage is seen
        // activating the next: cutscene, rock timer, Enable, then Last.
        GameObject actor = Obj("Actor"), fade = Off("Fade"), cam = Obj("Camera"), last = Off("Last"), enable = Off("Enable"), rock = Off("Rock", 3);
        actor.AddComponent<MeshRenderer>();
        AudioSource music = cam.AddComponent<AudioSource>();
        music.clip = Clip("music", 100);
        // The music is playing before the chain starts, so the test can see the rock's timer stop
        // it and dialogueunpause on Last resume it.
        music.Play();

        var action = last.AddComponent<Dialogueaction>();
        (action.actor, action.disable) = (actor, true);
        var lerp = last.AddComponent<dialoguecamlerp>();
        (lerp.cam, lerp.lerpmod, lerp.newpos) = (cam, 0.1f, new Vector2(4, 2));
        var fadeout = last.AddComponent<DialogueFadeout>();
        (fadeout.timer, fadeout.scene, fadeout.fade) = (6, "Next", fade);
        last.AddComponent<dialogueunpause>().source = music;
        enable.AddComponent<Timedenable>().next = last;

        rock.AddComponent<BoxCollider2D>();
        rock.AddComponent<Rigidbody2D>();
        // The rock has a body and collider, and its timer later swaps the actor to the angry
        // material and plays the start and hit clips.
        Diloguetimer timer = rock.AddComponent<Diloguetimer>();
        (timer.time, timer.next, timer.actor, timer.emotion) = (1, enable, actor, Mat("angry"));
        (timer.source, timer.musicsource, timer.startclip, timer.hitclip) = (music, music, Clip("start"), Clip("hit"));
        DialogueCutscene cut = Obj("Cut").AddComponent<DialogueCutscene>();
        (cut.dialogue, cut.timer, cut.next, cut.actor, cut.emotion) = (Lines("Hey", "Go"), 0.5f, rock, actor, Mat("sad"));

        // 25 frames is about 0.42 s, under the cutscene's 0.5 s timer, so the box is still closed
        // while the actor already shows the sad material. At 35 frames, about 0.58 s, the box is
        // open.
        Frames(25);
        Assert.False(box.open);
        Assert.Same(cut.emotion, actor.GetComponent<MeshRenderer>().material);
        Frames(10);
        Assert.True(box.open);
        Press(1, "return");
        Frames(20);
        // This press is expected to leave only G, the first letter of Go, showing. The two-frame
        // press after 20 more frames ends the dialogue and deactivates the cutscene object.
        Press(1, "return");
        Assert.Equal("G", box.dialogueText.text);
        Frames(20);
        Press(2, "return");
        Assert.False(cut.gameObject.activeSelf || box.open);
        Frames(50);
        // The first entry in the played list is taken by the music started above, so entries 1 and
        // 2 must be the timer's start and hit clips, in that order.
        Assert.Same(timer.emotion, actor.GetComponent<MeshRenderer>().material);
        Assert.Equal(new[] { timer.startclip, timer.hitclip }, music.played.GetRange(1, 2));
        Assert.False(music.isPlaying || enable.activeSelf);
        Frames(12);
        Assert.False(timer.enabled || last.activeSelf);
        Frames(10);
        Assert.True(music.isPlaying && !actor.activeSelf && !fade.activeSelf);
        // With a lerp factor of 0.1 the camera is expected to be only part way toward x 4 after
        // ten frames, hence the range 1 to 3.9.
        Assert.InRange(cam.transform.position.x, 1, 3.9f);
        Frames(60);
        Assert.True(fade.activeSelf);
        Assert.Equal("", Scene);
        Frames(300);
        Assert.Equal("Next", Scene);
    }

    [Fact]
    public void J32_portrait_holds_then_steps_through_its_frames()
    {
        GameObject face = Obj("Face");
        var renderer = face.AddComponent<MeshRenderer>();
        var portrait = face.AddComponent<dialogueimageanimate>();
        Material[] m = { Mat("1"), Mat("2"), Mat("3") };
        (portrait.mat1, portrait.mat2, portrait.mat3) = (m[0], m[1], m[2]);
        // Twelve 0.01 s frames pass before the loop. Each later step of 26 frames (0.26 s) is
        // expected to move the material along 1, 2, 3, 2, 1, 2, going back and forth through the
        // three frames.
        Frames(12, 0.01f);
        foreach (int i in new[] { 0, 1, 2, 1, 0, 1 })
        {
            Frames(26, 0.01f);
            Assert.Same(m[i], renderer.material);
        }
    }

    [Fact]
    public void J33_trigger_action_shows_while_the_player_is_inside()
    {
        triggeraction zone = Spot<triggeraction>();
        zone.action = Off("Action");
        Crate(1, 1.5f);
        Frames(2);
        Assert.False(zone.action.activeSelf);
        Player(-1, 1.5f);
        Frames(2);
        Assert.True(zone.action.activeSelf);
        // Walking left for 20 frames leaves the zone, which hides the action again.
        Press(20, "a");
        Assert.False(zone.action.activeSelf);
    }

    [Fact]
    public void Trigger_action_keeps_the_action_on_exit_when_asked()
    {
        triggeraction zone = Spot<triggeraction>();
        (zone.action, zone.keeponexit) = (Off("Action"), true);
        // The player starts inside the zone. With keeponexit set, the action stays active after
        // the same walk out.
        Player(-1, 1.5f);
        Frames(2);
        Press(20, "a");
        Assert.True(zone.action.activeSelf);
    }
}
