/*
 * Tests the interactive level pieces: shells, question, switch, note and spring blocks, breakable
 * blocks, falling and shaking platforms, plates, box spawners and cannons. PieceTest supplies
 * readers for the shown material, the played clips and the collider state. It also supplies Seen,
 * which samples a value each frame and keeps only the changes, so a test can compare a whole
 * sequence or take its maximum or minimum. Builders give each piece a renderer and audio source
 * before its script, and the tests then drive the player with held keys.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Helpers for the tests of the level pieces.</summary>
public abstract class PieceTest : LevelTest
{
    /// <summary>Steps the frames and lists the values read before each, leaving out repeats in a row.</summary>
    protected static List<T> Seen<T>(int frames, System.Func<T> read)
    {
        // A value is read before each frame, and a new entry is kept only when it differs from the
        // last kept one. For example, heights 1, 1, 0.75, 0.5, 0.5 give [1, 0.75, 0.5]. read runs
        // a second time when a value is kept, so it must give the same result twice.
        var seen = new List<T>();
        for (int i = 0; i < frames; i++, Frames(1))
            if (seen.Count == 0 || !Equals(seen[^1], read())) seen.Add(read());
        return seen;
    }

    /// <summary>
    /// The joined text is compared with comma-separated names such as kick,bump. The order of the
    /// objects therefore matters.
    /// </summary>
    protected static string Names(IEnumerable<Object> objects) => string.Join(",", objects);

    protected static Material Shown(Component c) => c.GetComponent<Renderer>().material;
    protected static List<AudioClip> Played(Component c) => c.GetComponent<AudioSource>().played;
    protected static bool Solid(Component c) => c.GetComponent<BoxCollider2D>().enabled;

    protected static Rigidbody2D Body(float x, float y) => Player(x, y).GetComponent<Rigidbody2D>();

    /// <summary>
    /// A kinematic body stays where it is placed until a script changes it, which is what the
    /// falling-platform and doughnut tests watch for.
    /// </summary>
    protected static Rigidbody2D Still(float x, float y, float width)
    {
        Rigidbody2D body = Block(x, y, width, 1).AddComponent<Rigidbody2D>();
        body.isKinematic = true;
        return body;
    }

    /// <summary>Adds the renderer and audio source that the pieces use, then the script.</summary>
    protected static T With<T>(GameObject go) where T : Component, new()
    {
        go.AddComponent<MeshRenderer>();
        go.AddComponent<AudioSource>();
        return go.AddComponent<T>();
    }
}

public class PieceTests : PieceTest
{
    /// <summary>A shell at rest, between walls unless they are left out.</summary>
    static shell Shell(bool walls = true)
    {
        // The 20-wide ground is centered at x 3, with walls at -6 and 12. The shell rests at x 3
        // tagged shellPickup until it is kicked.
        Block(3, 0, 20, 1);
        if (walls)
        {
            Block(-6, 2, 1, 4);
            Block(12, 2, 1, 4);
        }
        shell s = With<shell>(Crate(3, 1, "shellPickup").gameObject);
        (s.Speed, s.bump, s.kick, s.spin1, s.spin2, s.spin3, s.spin4) = (8, Clip("bump"), Clip("kick"), Mat("spin1"), Mat("spin2"), Mat("spin3"), Mat("spin4"));
        return s;
    }

    [Fact]
    public void J9_kicked_shell_slides_spins_knocks_out_and_turns()
    {
        shell s = Shell();
        Enemy enemy = Crate(7, 1, "enemy").gameObject.AddComponent<Enemy>();
        Player(0, 1.6f);
        Frames(10);
        // Walking right from x 0 runs into the resting shell, which must then move at its Speed of
        // 8.
        Press(20, "d");
        Assert.Equal(8, s.GetComponent<Rigidbody2D>().velocity.x);
        // Over 75 frames the shell must go through all four spin materials in order. It must also
        // become tagged shell, knock the enemy at x 7 above y 3 with its collider off, turn at the
        // x 12 wall while still right of x 8, and play kick then bump.
        Assert.Contains("spin1,spin2,spin3,spin4", Names(Seen(75, () => Shown(s))));
        Assert.Equal("shell", s.tag);
        Assert.False(Solid(enemy));
        Assert.True(enemy.transform.position.y > 3 && enemy.transform.rotation.z > 0.99f);
        Assert.True(s.xMoveDirection == -1 && s.transform.position.x > 8);
        Assert.Equal("kick,bump", Names(Played(s)));
    }

    [Fact]
    public void J9_a_kicked_shell_with_nothing_on_one_side_still_turns_shell()
    {
        // With no walls the shell still turns from a pickup into a moving shell.
        shell s = Shell(false);
        Player(0, 1.6f);
        Frames(10);
        Press(20, "d");
        Frames(20);
        Assert.True(s.moving && s.tag == "shell");
    }

    [Theory]
    [InlineData(false, 15)]
    [InlineData(true, 20)]
    public void J9_moving_stomp_starts_it_away_and_bounces(bool jump, float bounce)
    {
        shell s = Shell();
        // The player starts above the shell's left side, with d held and space held in the jump
        // case. The highest vertical speed must be 15, or 20 when jumping, and the shell must move
        // right, away from the player.
        Rigidbody2D body = Body(2.4f, 2.6f);
        if (jump) Input.Hold("space");
        Input.Hold("d");
        Assert.Equal(bounce, Seen(10, () => body.velocity.y).Max());
        Assert.True(s.moving && s.xMoveDirection == 1);
    }

    static QuestionBlock Question(float y)
    {
        Block(0, 0, 20, 1);
        QuestionBlock q = With<QuestionBlock>(Block(0, y, 1, 1));
        (q.usedmat, q.item) = (Mat("used"), Block(0, y, 1, 1, "pickup"));
        Player(0, 1.49f);
        Frames(5);
        return q;
    }

    [Fact]
    public void J10_jump_into_block_uses_it_and_raises_item()
    {
        QuestionBlock block = Question(4.5f);
        var item = block.item.transform;
        // A one-frame jump bumps the block up to 4.75 and gives it the used material. The item
        // shows with its collider off. Thirty frames later the block is back at 4.5 and the item
        // rests one unit above it at (0, 5.5, 0.1) with its collider on.
        Press(1, "space");
        Assert.Equal(4.75f, Seen(20, () => block.transform.position.y).Max());
        Assert.Same(block.usedmat, Shown(block));
        Assert.True(item.gameObject.activeSelf && !Solid(item) && item.position.y < 5.5f);
        Frames(30);
        Assert.Equal(4.5f, block.transform.position.y);
        Assert.True(Solid(item));
        Assert.Equal(new Vector3(0, 5.5f, 0.1f), item.position);
    }

    [Theory]
    [InlineData(5.6f, 1, true)]
    [InlineData(5.9f, 1, false)]
    [InlineData(3f, 0, false)]
    public void J10_only_player_moving_up_within_0_75_below(float y, int jumpFrames, bool used)
    {
        // The block at 5.6 is used and the block at 5.9 is not. The block at 3 with no jump is not
        // used either, because only a rising player within 0.75 below it counts.
        QuestionBlock block = Question(y);
        Press(jumpFrames, "space");
        Frames(60);
        Assert.Equal(used, block.used);
    }

    static switchblock Switch(float y)
    {
        switchblock b = With<switchblock>(Block(0, y, 1, 1));
        (b.source, b.switchsound, b.onMat, b.offMat) = (b.GetComponent<AudioSource>(), Clip("switch"), Mat("on"), Mat("off"));
        return b;
    }

    [Fact]
    public void J11_hit_from_below_swaps_on_and_off_blocks()
    {
        Block(0, 0, 20, 1);
        // The on block at x 5 starts solid and the off block at x 6 starts clear.
        switchblock button = Switch(4.5f);
        OnBlock on = With<OnBlock>(Block(5, 3, 1, 1));
        offBlock off = With<offBlock>(Block(6, 3, 1, 1));
        (on.onMat, on.offMat, off.onMat, off.offMat) = (Mat("solid"), Mat("clear"), Mat("clear"), Mat("solid"));
        Player(0, 1.49f);
        Frames(5);
        Assert.True(Solid(on) && !Solid(off));
        Press(1, "space");
        Assert.Equal(4.75f, Seen(20, () => button.transform.position.y).Max());
        // on is a static of switchblock, and when it turns false the two blocks trade solidity and
        // materials. The switch plays exactly one clip.
        Assert.False(switchblock.on);
        Assert.True(Solid(off) && !Solid(on));
        Assert.Same(on.offMat, Shown(on));
        Assert.Single(Played(button));
    }

    [Theory]
    [InlineData("bounce", 4)]
    [InlineData("Untagged", 0)]
    public void J11_airborne_player_toggles_once_per_0_25_s(string floor, int toggles)
    {
        // On a bounce floor the player keeps rising into the block at y 3. Sixty frames is 1 s,
        // and toggles are allowed once per 0.25 s, so 4 clips play. On plain ground the player
        // never rises, so none play.
        Block(0, 0, 20, 1, floor);
        Player(0, 1.49f);
        Frames(5);
        switchblock button = Switch(3);
        Frames(60);
        Assert.Equal(toggles, Played(button).Count);
    }

    static Transform Bouncer(bool spring)
    {
        Block(0, 0, 20, 1);
        GameObject block = Block(0, 1, 1, 1);
        if (!spring) With<noteblock>(block).spring = Clip("spring");
        else
        {
            block.AddComponent<Rigidbody2D>();
            springblock b = With<springblock>(block);
            (b.spring, b.mat1, b.mat2, b.mat3) = (Clip("spring"), Mat("1"), Mat("2"), Mat("3"));
        }
        return block.transform;
    }

    [Fact]
    public void J12_note_block_dips_with_sound_and_launches()
    {
        Transform block = Bouncer(false);
        Rigidbody2D body = Body(0, 4);
        // The note block is expected to dip to 0.5 and return in 0.25 steps. The player must leave
        // it faster than 8, and one spring clip must play.
        Assert.Equal(new[] { 1, 0.75f, 0.5f, 0.75f, 1 }, Seen(30, () => block.transform.position.y));
        Assert.True(body.velocity.y > 8);
        Assert.Single(Played(block));
    }

    [Fact]
    public void J13_spring_block_bounces_then_is_pickup()
    {
        Transform block = Bouncer(true);
        Player(0, 4);
        var spring = block.GetComponent<Rigidbody2D>();
        // The samples are skipped until the tag starts with b. The next four must show the spring
        // dipping while it is tagged bounce and kinematic, then returning to 0.99 without being
        // kinematic. Thirty frames later it is a pickup and has played one clip.
        Assert.Equal(new[] { "bounce 0.74 True", "bounce 0.49 True", "bounce 0.74 True", "bounce 0.99 False" },
            Seen(30, () => $"{block.tag} {block.transform.position.y} {spring.isKinematic}").SkipWhile(s => s[0] != 'b').Take(4));
        Frames(30);
        Assert.True(block.tag == "pickup" && !spring.isKinematic);
        Assert.Single(Played(block));
    }

    [Theory]
    [InlineData(false, "Player", true, 25)]
    [InlineData(false, "pickup", false, 15)]
    [InlineData(false, "Untagged", false, 0)]
    [InlineData(true, "Player", true, 25)]
    [InlineData(true, "enemy", false, 15)]
    [InlineData(true, "Untagged", false, 0)]
    public void J12_J13_tagged_bodies_15_player_on_jump_25(bool spring, string tag, bool jump, float speed)
    {
        Bouncer(spring);
        Rigidbody2D body = tag == "Player" ? Body(0, 4) : Crate(0, 3, tag);
        if (jump) Input.Hold("space");
        // The highest vertical speed over 40 frames is compared to whole numbers. The results
        // expected are 25 for a player holding space, 15 for a player not holding space or for a
        // pickup or enemy, and 0 for untagged bodies.
        Assert.Equal(speed, Seen(40, () => body.velocity.y).Max(), 0);
    }

    [Theory]
    [InlineData(10, true)]
    [InlineData(6, false)]
    public void J14_breaks_only_when_hit_faster_than_8(float speed, bool broken)
    {
        Block(0, 0, 20, 1);
        GameObject effect = Engine.Prefab(new GameObject("Effect"));
        effect.AddComponent<ParticleSystem>();
        GameObject block = Block(3, 5, 1, 1);
        block.AddComponent<breakableblock>().effect = effect;
        // The player starts 0.25 × speed left of the block, so the jump with d held passes under
        // it at x 3. That start is x 0.5 at speed 10 and x 1.5 at speed 6. The particle effect
        // must appear at the block's spot only when the block broke.
        Player(3 - 0.25f * speed, 1.49f).playerSpeed = speed;
        Frames(5);
        Input.Hold("d");
        Press(1, "space");
        Frames(30);
        Assert.Equal(broken, block == null);
        Assert.Equal(broken, Object.FindObjectOfType<ParticleSystem>()?.transform.position == new Vector3(3, 5, 0));
    }

    static Rigidbody2D Falling(float y)
    {
        Rigidbody2D platform = Still(0, y, 3);
        platform.gameObject.AddComponent<fallingplatform>().deathplane = -10;
        return platform;
    }

    [Fact]
    public void J15_player_landing_drops_it_at_quarter_gravity()
    {
        // The player lands on the platform at y 0, and there is no ground below it.
        Rigidbody2D platform = Falling(0);
        Player(0, 3);
        Frames(30);
        float speed = platform.velocity.y;
        Frames(30);
        // Over the second 30 frames, 0.5 s, the speed must change by a quarter of 9.81 times 0.5,
        // which is -9.81/8. The platform is gone after it falls past the -10 death plane.
        Assert.Equal(-9.81f / 8, platform.velocity.y - speed, 3);
        Frames(150);
        Assert.True(platform == null);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void J15_player_beside_or_pickup_on_top_does_not(bool player)
    {
        Block(0, 0, 20, 1);
        // The player walks into the platform's side, or a crate sits on top of it. In both cases
        // it must stay kinematic.
        Rigidbody2D platform = Falling(1);
        if (player) Player(-3, 1.49f);
        else Crate(0, 3);
        Press(60, "d");
        Assert.True(platform.isKinematic);
    }

    static doughut Doughnut(float x)
    {
        doughut d = With<doughut>(Still(x, 0, 3).gameObject);
        (d.maxTimer, d.Timer, d.maxResTimer, d.resTimer, d.fallspeed, d.shakespeed) = (0.5f, 0.5f, 2, 2, 1.5f, 0.05f);
        (d.MatNormal, d.MatActive) = (Mat("normal"), Mat("active"));
        return d;
    }

    [Fact]
    public void J16_shakes_falls_at_most_fallspeed_returns()
    {
        Block(0, -12, 20, 1);
        doughut d = Doughnut(0);
        Player(0, 1.49f);
        // The first five x positions, 0, 0.0625, 0, -0.0625, 0, are the shake at 0.05 steps
        // rounded as sampled. The active material shows while the doughnut shakes.
        Assert.Equal(new[] { 0, 0.0625f, 0, -0.0625f, 0 }, Seen(20, () => d.transform.position.x).Take(5));
        Assert.Same(d.MatActive, Shown(d));
        // The fall speed never exceeds 1.5. After 80 more frames the doughnut is back at the
        // origin, kinematic, with its normal material.
        Assert.Equal(-1.5f, Seen(60, () => d.GetComponent<Rigidbody2D>().velocity.y).Min(), 3);
        Frames(80);
        Assert.Equal(Vector3.zero, d.transform.position);
        Assert.True(d.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Same(d.MatNormal, Shown(d));
    }

    [Fact]
    public void J16_step_off_resets_only_player_pickup_count()
    {
        // The player starts on the third doughnut, an enemy-tagged crate sits on the first, and a
        // pickup crate sits on the second. The enemy leaves the first unmoved and the pickup drops
        // the second. The player walking off resets the third to its spot with its Timer back at
        // 0.5.
        doughut[] d = { Doughnut(0), Doughnut(10), Doughnut(20) };
        Player(21, 1.49f);
        Crate(0, 1, "enemy");
        Crate(10, 1);
        Frames(10);
        Press(30, "d");
        Frames(30);
        Assert.Equal(0, d[0].transform.position.y);
        Assert.True(d[1].transform.position.y < -0.5f);
        Assert.Equal(new Vector3(20, 0, 0), d[2].transform.position);
        Assert.Equal(0.5f, d[2].Timer);
    }

    [Fact]
    public void J19_plate_shows_on_while_something_is_on()
    {
        Block(0, 0, 20, 1);
        pressureplate plate = Obj("Plate", 3, 0.625f, "Untagged", 1, 0.25f).AddComponent<pressureplate>();
        (plate.on, plate.off, plate.bon, plate.boff, plate.distance) = (Obj("on"), Obj("off"), Obj("bon"), Obj("boff"), 0.5f);
        GameObject[] shown = { plate.on, plate.off, plate.bon, plate.boff };
        Player(0, 1.49f);
        Input.Hold("d");
        // The first sample comes before the plate has set its objects, so it is skipped. Walking
        // across must then show off, on, then off again.
        Assert.Equal(new[] { "off,boff", "on,bon", "off,boff" }, Seen(40, () => Names(shown.Where(o => o.activeSelf))).Skip(1));
    }

    [Fact]
    public void J20_press_returns_box_to_start_once()
    {
        Block(0, 0, 30, 1);
        Rigidbody2D box = Crate(3, 1);
        box.gameObject.AddComponent<CircleCollider2D>();
        boxspawner spawner = Obj("Spawner", 8, 0.625f).AddComponent<boxspawner>();
        (spawner.box, spawner.bon, spawner.boff, spawner.distance) = (box.gameObject, Obj("bon"), Obj("boff"), 0.5f);
        // The player stands just left of the box, facing right. Holding left shift while walking
        // right moves the box until the spawner sends it back to x 3, unparented and simulated,
        // with bon showing.
        Player(1.7f, 1.49f).facingLeft = false;
        Frames(5);
        Input.Hold("left shift");
        Press(40, "d");
        Assert.True(box.transform.parent == null && box.simulated && spawner.bon.activeSelf && !spawner.boff.activeSelf);
        Assert.Equal(3, box.position.x, 3);
        // Once the box has been pushed away past x 5, stepping back onto the plate with the two
        // presses must return it to x 3 again.
        box.velocity = new Vector2(6, 0);
        Frames(30);
        Assert.True(box.position.x > 5);
        Press(12, "d");
        Press(12, "a");
        Assert.Equal(3, box.position.x, 3);
    }

    static cannon Cannon(float timer)
    {
        Block(0, 0, 60, 1);
        // The bullet prefab is enemy-tagged, so Bullets counts live shots by that tag.
        GameObject bullet = Engine.Prefab(new GameObject("Bullet") { tag = "enemy" });
        bullet.AddComponent<BoxCollider2D>();
        bullet.AddComponent<Rigidbody2D>().isKinematic = true;
        bullet.AddComponent<bullet>();
        GameObject muzzle = Obj("Cannon", -5, 1.5f);
        muzzle.AddComponent<BoxCollider2D>().isTrigger = true;
        bulletsound sound = With<bulletsound>(muzzle);
        (sound.source, sound.shoot) = (muzzle.GetComponent<AudioSource>(), Clip("shoot"));
        cannon c = muzzle.AddComponent<cannon>();
        (c.bullet, c.timer) = (bullet, timer);
        return c;
    }

    static int Bullets() => GameObject.FindGameObjectsWithTag("enemy").Length;

    [Fact]
    public void J21_fires_toward_player_every_5_s_with_sound()
    {
        cannon c = Cannon(0);
        Block(3, 3.5f, 3, 1);
        Player(3, 4.49f);
        Frames(1);
        GameObject first = GameObject.FindGameObjectWithTag("enemy");
        Frames(30);
        // With a timer of 0, the first shot is fired at once. After 30 frames it has moved from -5
        // to about -2.5, which is 5 units per second toward the player on the right.
        Assert.Equal(-2.5f, first.transform.position.x, 1);
        // A total of 303 frames, just over 5 s, must give two shots and two shoot clips.
        Frames(272);
        Assert.Equal(2, Bullets());
        Assert.Equal(2, Played(c).Count);
    }

    [Theory]
    [InlineData(1.5f, 0)]
    [InlineData(26, 0)]
    [InlineData(10, 1)]
    public void J21_timer_runs_only_2_to_25_away(float distance, int bullets)
    {
        // With the timer at 1 s and 90 frames stepped, a player at distance 1.5 or 26 gets no
        // shot. A player at 10, inside the 2 to 25 range, gets one.
        Cannon(1);
        Player(-5 + distance, 1.49f);
        Frames(90);
        Assert.Equal(bullets, Bullets());
    }

    [Theory]
    [InlineData(false, 15)]
    [InlineData(true, 20)]
    public void J21_landing_bounces_drops_it_gone_past_minus_15(bool jump, float speed)
    {
        Cannon(0).transform.position = new Vector3(-12, 1.5f, 0);
        Rigidbody2D body = Body(-13, 4);
        if (jump) Input.Hold("space");
        // The player drops onto the shot near x -13 and bounces at 15, or at 20 while holding
        // space. The shot then becomes non-kinematic with no collider and must be gone within 30
        // more frames.
        Assert.Equal(speed, Seen(30, () => body.velocity.y).Max(), 0);
        var shot = GameObject.FindGameObjectWithTag("enemy").GetComponent<Rigidbody2D>();
        Assert.False(shot.isKinematic || Solid(shot));
        Frames(30);
        Assert.Equal(0, Bullets());
    }
}
