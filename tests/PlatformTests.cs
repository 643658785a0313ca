/*
 * Integration tests that build small scenes from blocks, crates and a player, step frames, feed
 * held or pressed keys, and then assert on parents, positions, materials, audio and physics flags.
 * They cover four things: picking up and dropping pickups, the run and jump animation frames,
 * platforms that ride a node track, and conveyor belts. They also cover gravity wells and a clover
 * counter that releases a bridge. Each test builds its own objects, so tests share no state except
 * through the helpers and static gravity.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlatformTests : PieceTest
{
    [Fact]
    public void J2_carries_pickup_off_platform_drops_in_front()
    {
        // The platform component sits on the floor block, so the pickup is checked while standing
        // on a platform.
        Block(0, 0, 20, 1).AddComponent<Platformstick>();
        Rigidbody2D crate = Crate(2, 1);
        PlayerController player = Player(0.7f, 1.49f);
        player.facingLeft = false; // right at a positive x scale: held boxes sit in front
        Frames(5);
        Input.Hold("left shift");
        Press(10, "d");
        // While shift stays held after the walk, the crate is parented to the player and
        // unsimulated; both are taken as the sign of a held box.
        Assert.Same(player.transform, crate.transform.parent);
        Assert.False(crate.simulated);
        Assert.Equal(new Vector3(0.5f, -0.125f, -0.2f), crate.transform.localPosition);
        Input.Release("left shift");
        Frames(30);
        Assert.True(crate.simulated);
        Assert.Equal(player.transform.position.x + 1, crate.position.x, 3);
    }

    /// <summary>
    /// The crate at x 2 is 1.3 ahead of the player at 0.7 and is taken, while 2.2 is 1.5 ahead and
    /// is not. The crate at -0.6 is also 1.3 away but behind, so facing decides. An enemy tag or a
    /// kinematic body is never taken.
    /// </summary>
    [Theory]
    [InlineData(2, "shellPickup", false, true)]
    [InlineData(2, "enemy", false, false)]
    [InlineData(2, "pickup", true, false)]
    [InlineData(2.2f, "pickup", false, false)]
    [InlineData(-0.6f, "pickup", false, false)]
    public void J2_only_pickup_bodies_within_0_5_ahead(float x, string tag, bool kinematic, bool taken)
    {
        Block(0, 0, 20, 1);
        Rigidbody2D crate = Crate(x, 1, tag);
        crate.isKinematic = kinematic;
        Player(0.7f, 1.49f).facingLeft = false;
        Frames(5);
        Press(1, "left shift");
        Assert.Equal(taken, !crate.simulated);
    }

    [Fact]
    public void J3_run_frames_faster_with_speed_jump_stand()
    {
        Block(0, 0, 60, 1);
        PlayerController player = Player(0, 1.49f);
        playeranims anims = player.gameObject.AddComponent<playeranims>();
        (anims.player, anims.delay) = (player.gameObject, 1);
        (anims.standing, anims.jump, anims.running1, anims.running2, anims.running3, anims.running4) = (Mat("stand"), Mat("jump"), Mat("run1"), Mat("run2"), Mat("run3"), Mat("run4"));
        var renderer = player.GetComponent<Renderer>();
        Frames(5);
        Input.Hold("d");
        var walk = Seen(26, () => renderer.material);
        // The first sample is dropped; with delay 1 the walk cycles run1 to run4 and wraps to run1
        // within 26 frames.
        Assert.Equal("run1,run2,run3,run4,run1", Names(walk.Skip(1)));
        Input.Hold("Run");
        // Holding Run gives more entries in the same 26 frames, so the frames advance faster.
        Assert.True(Seen(26, () => renderer.material).Count > walk.Count);
        Press(1, "space");
        Frames(2);
        Assert.Same(anims.jump, renderer.material);
        Input.Release("d");
        Frames(60);
        Assert.Same(anims.standing, renderer.material);
    }

    /// <summary>A platform on a track through (0,1), (4,1) and (4,3) at 4 u/s, with a camera.</summary>
    static Platformstick Tracked(bool fall, bool backwards)
    {
        // The camera is part of the track setup for every track test.
        Obj("Camera", 0, 0, "MainCamera").AddComponent<Camera>();
        GameObject track = new GameObject("Track");
        // The nodes are parented under the track in this order, which fixes the order the platform
        // visits them.
        foreach (var (x, y) in new[] { (0, 1), (4, 1), (4, 3) }) Obj("Node", x, y).transform.parent = track.transform;
        TraCKeYBOi path = track.AddComponent<TraCKeYBOi>();
        GameObject platform = Block(0, 1, 1, 1);
        platform.GetComponent<BoxCollider2D>().size = new Vector2(3, 0.5f);
        platform.AddComponent<Animator>().enabled = false;
        platform.AddComponent<AudioSource>();
        Platformstick stick = platform.AddComponent<Platformstick>();
        (stick.Track, stick.soundeffect) = (track, Clip("hum"));
        (path.ObjectToFollow, path.speed, path.Fall, path.Backwards) = (platform, 4, fall, backwards);
        return stick;
    }

    /// <summary>The whole-unit points passed in the frames.</summary>
    static string Path(Transform t, int frames) => string.Join(",", Seen(frames, () => $"{Mathf.RoundToInt(t.position.x)} {Mathf.RoundToInt(t.position.y)}"));

    [Fact]
    public void J17_rider_starts_track_and_rides_round()
    {
        Platformstick platform = Tracked(false, false);
        PlayerController player = Player(0, 3);
        // In 180 frames the platform runs along to (4,1), climbs to (4,3), then returns diagonally
        // to (0,1), so the rounded points step through (3,2), (2,2) and (1,2).
        Assert.Equal("0 1,1 1,2 1,3 1,4 1,4 2,4 3,3 3,3 2,2 2,1 2,1 1,0 1", Path(platform.transform, 180));
        Assert.Same(platform.transform, player.transform.parent);
        Assert.Equal(platform.transform.position.x, player.transform.position.x, 3);
        var source = platform.GetComponent<AudioSource>();
        Assert.True(source.isPlaying && source.loop && source.clip == platform.soundeffect && platform.GetComponent<Animator>().enabled);
    }

    [Theory]
    [InlineData(false, "0 1,1 1,2 1,3 1,4 1,4 2,4 3,4 2,4 1,3 1,2 1,1 1")]
    [InlineData(true, "0 1,1 1,2 1,3 1,4 1,4 2,4 3,4 4,4 3,4 2,4 1,4 0,4 -1")]
    public void J17_backwards_returns_fall_drops_silently(bool fall, string path)
    {
        // Each case sets only one flag: fall alone, or backwards alone.
        Platformstick platform = Tracked(fall, !fall);
        Crate(0, 1.8f);
        // Backwards retraces from (4,3) down and back to (1,1). Fall carries on past (4,3) to
        // (4,4) and then drops below the track to y -1.
        Assert.Equal(path, Path(platform.transform, 180));
        Assert.Equal(!fall, platform.GetComponent<AudioSource>().isPlaying);
        Frames(200);
        // Unity's overloaded equality reports a destroyed component as null, so a falling platform
        // is expected to be destroyed.
        Assert.Equal(fall, platform == null);
    }

    [Theory]
    [InlineData("Player")]
    [InlineData("Untagged")]
    public void J17_only_tagged_rider_0_5_above_starts(string tag)
    {
        Platformstick platform = Tracked(false, false);
        Block(0, 0, 20, 1);
        // The player walks in from the side instead of landing on top, and the crate lands on top
        // but is untagged; neither should start the track.
        if (tag == "Player") Player(-3, 1.49f);
        else Crate(0, 3, tag);
        Press(60, "d");
        Assert.False(platform.Track.GetComponent<TraCKeYBOi>().Move || platform.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void J18_cycles_materials_carries_bodies_and_player()
    {
        conveyer belt = With<conveyer>(Block(0, 0, 10, 1));
        Material[] m = Enumerable.Range(1, 8).Select(i => Mat("belt" + i)).ToArray();
        (belt.speed, belt.animspeed, belt.mat1, belt.mat2, belt.mat3, belt.mat4, belt.mat5, belt.mat6, belt.mat7, belt.mat8) = (2, 0.1f, m[0], m[1], m[2], m[3], m[4], m[5], m[6], m[7]);
        Rigidbody2D crate = Crate(2, 1);
        PlayerController player = Player(-2, 1.49f);
        // The eight belt materials show in order and wrap to the first within 70 frames at
        // animspeed 0.1.
        Assert.Equal(m.Append(m[0]), Seen(70, () => Shown(belt)).Skip(1));
        // Belt speed 2 moves bodies left, so the crate's x velocity is -2.
        Assert.Equal(-2, crate.velocity.x);
        // The player is carried 70 frames at speed 2 over 60 per second: -2 - 2.33, about -4.33,
        // within one decimal.
        Assert.Equal(-2 - 70 * 2 / 60f, player.transform.position.x, 1);
        // While on, the controller sets the x speed from the keys every frame; here it is off.
        player.enabled = false;
        Frames(90);
        Assert.Equal(-2, player.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void J22_inside_player_falls_up_and_jumps_down()
    {
        Block(8, 0, 30, 1);
        Block(8, 6, 6, 1);
        GameObject go = Obj("Well", 8, 3, "Untagged", 4, 5);
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        gravitywell well = With<gravitywell>(go);
        (well.GetComponent<Renderer>().material, well.newgravity) = (Mat("well"), new Vector2(0, 1));
        // A second well given the same material keeps its own tiling and scroll.
        gravitywell other = With<gravitywell>(Block(-20, 20, 4, 6));
        other.GetComponent<Renderer>().material = Shown(well);
        Crate(8, 3);
        PlayerController player = Player(3, 1.49f);
        player.gameObject.AddComponent<playergravchange>();
        Press(25, "d");
        Frames(6);
        Material texture = Shown(well);
        // The well's tiling equals the object's scale of (4,5).
        Assert.Equal(new Vector2(4, 5), texture.mainTextureScale);
        // The texture scrolls -0.0625 per frame, so after 6 frames the y offset is -0.375.
        Assert.Equal(-0.0625f * 6, texture.mainTextureOffset.y, 4);
        Assert.True(Shown(other).mainTextureScale == new Vector2(4, 6) && Shown(other).mainTextureOffset == texture.mainTextureOffset);
        // Collider size times scale gives (3.9, 4.9), so the trigger is 0.975 by 0.98 in local
        // units.
        Assert.True(Vector3.Scale(go.GetComponent<BoxCollider2D>().size, new Vector3(4, 5)) == new Vector3(3.9f, 4.9f));
        Frames(24);
        // Inside the well gravity is flipped upward at twice the usual strength: 2 × 9.81 = 19.62.
        Assert.Equal(new Vector2(0, 19.62f), Physics2D.gravity);
        Assert.Equal(-2, player.transform.localScale.y);
        // 4.51 is 6 - 1.49, the floor standing height mirrored under the ceiling block at y 6.
        Assert.Equal(4.51f, player.transform.position.y, 2);
        Press(1, "space");
        // An upside-down jump pushes down, away from the ceiling.
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y < -5);
        Press(30, "d");
        Frames(30);
        // After walking out of the well, gravity and the y scale are back to normal.
        Assert.Equal(new Vector2(0, -19.62f), Physics2D.gravity);
        Assert.Equal(2, player.transform.localScale.y);
        // Nothing may be written to the log during the whole run.
        Assert.Empty(log.ToString());
    }

    /// <summary>
    /// The clovers are trigger blocks tagged collect at y 1.5. The bridge at x 366 starts static,
    /// and the player starts at x 350, walking right.
    /// </summary>
    static clovercount Clovers(params float[] xs)
    {
        Block(355, 0, 20, 1);
        foreach (float x in xs) Block(x, 1.5f, 1, 1, "collect").AddComponent<collectdestroy>().GetComponent<BoxCollider2D>().isTrigger = true;
        clovercount count = Obj("Counter").AddComponent<clovercount>();
        (count.source, count.collect, count.ui) = (count.gameObject.AddComponent<AudioSource>(), Clip("collect"), Obj("Text"));
        count.ui.AddComponent<TextMesh>();
        count.bridge = Block(366, 0.5f, 4, 1);
        count.bridge.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        count.Player = Player(350, 1.49f).gameObject;
        // Two frames let the counter write its first text before a test reads it.
        Frames(2);
        return count;
    }

    [Fact]
    public void J24_all_clovers_counted_with_sounds_drop_bridge()
    {
        clovercount count = Clovers(352, 354);
        Assert.Equal("0/2", count.ui.GetComponent<TextMesh>().text);
        Press(40, "d");
        Assert.Equal("2/2", count.ui.GetComponent<TextMesh>().text);
        // Each clover collected plays one sound.
        Assert.Equal(2, count.source.played.Count);
        Assert.Equal(RigidbodyType2D.Dynamic, count.bridge.GetComponent<Rigidbody2D>().bodyType);
    }

    [Fact]
    public void J24_bridge_waits_for_x_355_tilt_snaps_flat()
    {
        clovercount count = Clovers(351);
        var bridge = count.bridge.GetComponent<Rigidbody2D>();
        // Three frames reach the clover at 351 but not x 355, so the bridge must stay static even
        // though every clover is counted.
        Press(3, "d");
        Frames(2);
        Assert.Equal("1/1", count.ui.GetComponent<TextMesh>().text);
        Assert.Equal(RigidbodyType2D.Static, bridge.bodyType);
        // The bridge is forced dynamic and tilted by hand. Within one frame it is expected to be
        // static and upright again, because the player is still short of x 355.
        bridge.bodyType = RigidbodyType2D.Dynamic;
        bridge.transform.Rotate(new Vector3(0, 0, 10));
        Frames(1);
        Assert.Equal(RigidbodyType2D.Static, bridge.bodyType);
        Assert.Equal(Quaternion.identity, bridge.transform.rotation);
    }
}
