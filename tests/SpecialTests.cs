/*
 * Tests of the rope swing and the menu camera, and of the zipline run: lanes, spawns, clothing
 * swag and the end at 400. They also test the drone handover, boss animation and lid, and a car
 * that breaks apart on hitting an enemy. Helpers build the rider, clothing items and wheels with
 * their fields wired. Each test checks the outcome of held keys, mouse input and elapsed frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpecialTests : LevelTest
{
    [Fact]
    public void J23_rope_anchors_wraps_climbs_and_lets_go()
    {
        // A main camera is present so the mouse position can be turned into a world point.
        Obj("Camera", tag: "MainCamera").AddComponent<Camera>();
        Block(0, 12.5f, 60, 1).layer = 8;
        Obj("rock", 5, 8).AddComponent<PolygonCollider2D>().gameObject.layer = 8;
        GameObject p = Player(-6, 4).gameObject, hook = Obj("hook"), cross = Obj("crosshair");
        // The player stays inactive while the rope fields are set; Unity runs Awake on a component
        // added to an inactive object only once the object is activated.
        p.SetActive(false);
        hook.AddComponent<Rigidbody2D>().isKinematic = true;
        hook.AddComponent<SpriteRenderer>();
        var rope = p.AddComponent<RopeSystem>();
        DistanceJoint2D joint = p.AddComponent<DistanceJoint2D>();
        (rope.ropeJoint, rope.ropeRenderer, rope.ropeLayerMask, rope.ropeHingeAnchor, rope.crosshair, rope.crosshairSprite, rope.playerMovement, rope.ropeVisualPoint) =
            (joint, p.AddComponent<LineRenderer>(), 1 << 8, hook, cross.transform, cross.AddComponent<SpriteRenderer>(), p.GetComponent<PlayerController>(), p);
        p.SetActive(true);
        Input.mousePosition = new Vector3(220, 720); // world (-3, 7)
        Frames(1);
        // The target (-3,7) is (3,3) from the player at (-6,4), so the crosshair sits one unit out
        // along the 45 degree direction, (0.707, 0.707).
        Assert.True((cross.transform.position - p.transform.position - new Vector3(0.707f, 0.707f)).magnitude < 0.01f);
        Press(1, "mouse 0");
        // On firing, the joint length is the player's current distance to the anchor.
        Assert.Equal(Vector2.Distance(p.transform.position, joint.connectedAnchor), joint.distance, 3);
        Frames(120);
        // After swinging, the rope has wrapped onto the rock and the anchor moved to (4.5, 7.5).
        Assert.True(joint.enabled && rope.playerMovement.isSwinging && joint.connectedAnchor == new Vector2(4.5f, 7.5f));
        float length = joint.distance;
        Press(30, "w");
        // Climbing shortens the rope 1.5 over 30 frames, 0.05 per frame.
        Assert.Equal(length - 1.5f, joint.distance, 2);
        Press(200, "w");
        // Further climbing stops near a length of 1.5.
        Assert.InRange(joint.distance, 1.45f, 1.5f);
        Press(1, "mouse 1");
        Assert.False(joint.enabled || rope.playerMovement.isSwinging);
        p.GetComponent<PlayerHealth>().dying = true;
        Frames(1);
        // Dying hides the rope and turns the rope component off.
        Assert.False(rope.ropeRenderer.enabled || rope.enabled);
    }

    [Fact]
    public void J34_menu_camera_scrolls_pans_and_flings()
    {
        GameObject cam = Obj("Camera", tag: "MainCamera");
        cam.AddComponent<Camera>();
        var menu = cam.AddComponent<menucamera>();
        (menu.floor, menu.roof, menu.speed, menu.leftwall, menu.rightwall, menu.theSpeedAtWhichThoseObjBoysGetYeetedXD, menu.thingToGoToWhenYouYeetTheObjBoyXD) = (0, 10, 6, -4, 4, 2, Obj("target", 4, 5));
        Press(300, "w");
        // The camera stops at the roof of 10 and keeps z at -10.
        Assert.Equal(new Vector3(0, 10, -10), cam.transform.position);
        Press(300, "s");
        Press(300, "d");
        Press(30, "w");
        Assert.Equal(new Vector3(4, 0, -10), cam.transform.position);
        Rigidbody2D other = Crate(5, 1.5f), slav = Crate(5, 0.5f, "Slav");
        slav.gravityScale = other.gravityScale = 0;
        Input.mousePosition = new Vector3(460, 360);
        Press(1, "mouse 0");
        // Only the Slav body is flung, at (target - position) × 2 = ((4,5) - (5,0.5)) × 2 = (-2,
        // 9).
        Assert.True(slav.velocity == new Vector2(-2, 9) && other.velocity == Vector2.zero);
    }

    /// <summary>
    /// At x 20 the lanes lie at y 0, 2, 4 and 6 for lanes 1 to 4.
    /// </summary>
    static Vector3 Lane(int i, float x = 20) => new Vector3(x, 2 * i - x / 10);

    /// <summary>
    /// The rider is a kinematic crate tagged Player, riding the four lanes at x 20. The fade object
    /// starts inactive so its activation can be seen.
    /// </summary>
    static frejaswagtracker Rider(float x, out Ziplineplayer zip)
    {
        GameObject swag = Obj("swag"), fade = Obj("fade");
        fade.SetActive(false);
        swag.AddComponent<TextMesh>();
        Rigidbody2D rider = Crate(x, 0, "Player");
        rider.isKinematic = true;
        zip = rider.gameObject.AddComponent<Ziplineplayer>();
        (zip.line1, zip.line2, zip.line3, zip.line4, zip.text) = (Lane(1), Lane(2), Lane(3), Lane(4), swag);
        var tracker = swag.AddComponent<frejaswagtracker>();
        tracker.fademanager = fade;
        return tracker;
    }

    /// <summary>
    /// The clothing item is a trigger with a renderer, moving at 0.05, and its chooser holds both
    /// materials and both sounds.
    /// </summary>
    static GameObject Cloth(GameObject item)
    {
        item.AddComponent<MeshRenderer>();
        item.AddComponent<BoxCollider2D>().isTrigger = true;
        item.AddComponent<clothingtravel>().speed = 0.05f;
        var c = item.AddComponent<Clothingchooser>();
        (c.plus5, c.minus5, c.source, c.goodsound, c.badsound) = (Mat("+5"), Mat("-5"), item.AddComponent<AudioSource>(), Clip("good"), Clip("bad"));
        return item;
    }

    [Fact]
    public void J36_zipline_rides_spawns_and_ends_at_400()
    {
        Player(0, 1.6f);
        frejaswagtracker tracker = Rider(10, out Ziplineplayer zip);
        // The zip rider stays inactive until the start trigger is reached.
        zip.gameObject.SetActive(false);
        var start = Obj("start", 0, 2).AddComponent<ziplineactivate>();
        start.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        (start.Zip, start.cam) = (zip.gameObject, Obj("Camera"));
        var follow = start.cam.AddComponent<CameraSystem>();
        var spawner = Obj("spawner").AddComponent<ziplinespawner>();
        (spawner.line1, spawner.line2, spawner.line3, spawner.line4, spawner.Player, spawner.swagtext) = (Lane(1, 40), Lane(2, 40), Lane(3, 40), Lane(4, 40), zip.gameObject, zip.text);
        (spawner.pole, spawner.article, spawner.endclothing) = (Engine.Prefab(Obj("pole", 0, 0, "pole")), Cloth(Engine.Prefab(Obj("cloth"))), Cloth(Engine.Prefab(Obj("end"))));
        spawner.endclothing.AddComponent<clothingend>().source = spawner.endclothing.GetComponent<AudioSource>();
        Frames(1);
        // After one frame nothing tagged target exists, and the camera follows the zip rider.
        Assert.True(!GameObject.FindGameObjectWithTag("target") && follow.player == zip.gameObject);
        Frames(200);
        // After 200 frames there are two poles, and "spawn clothing" was logged twice, which
        // splits the log into three parts.
        Assert.Equal((2, 3), (GameObject.FindGameObjectsWithTag("pole").Length, log.ToString().Split("spawn clothing").Length));
        tracker.swag = 400;
        Frames(90);
        // Starting at 400, swag ends between 479 and 519 after 90 frames.
        Assert.InRange(tracker.swag, 479, 519);
        Assert.Equal($"Swag: {tracker.swag}/420", zip.text.GetComponent<TextMesh>().text);
        // Ending turns the spawner off and the fade manager on.
        Assert.True(!spawner.gameObject.activeSelf && tracker.fademanager.activeSelf);
    }

    [Fact]
    public void Rider_keeps_lines_1_to_4_and_swag_is_5()
    {
        frejaswagtracker tracker = Rider(10, out Ziplineplayer zip);
        Frames(90);
        Assert.Equal(1, zip.linelevel);
        // Five presses would pass lane 4, but y 6 is lane 4, so the level is capped.
        for (int i = 0; i < 5; i++) { Press(1, "w"); Frames(1); }
        Frames(60);
        Assert.Equal(6, zip.transform.position.y, 2);
        for (int i = 0; i < 5; i++) { Press(1, "s"); Frames(1); }
        Frames(60);
        var item = Cloth(Obj("cloth", 25, -0.5f)).GetComponent<Clothingchooser>();
        Frames(20);
        // mat 5 or below counts as good clothing.
        bool good = item.mat <= 5;
        // Five presses down bring the rider back to lane 1, and one item adds or removes 5 swag.
        Assert.Equal((1, good ? 5 : -5), (zip.linelevel, tracker.swag));
        Assert.Same(good ? item.plus5 : item.minus5, item.GetComponent<MeshRenderer>().material);
        Assert.Equal(new[] { good ? item.goodsound : item.badsound }, item.source.played);
    }

    [Fact]
    public void J37_drone_switches_on_at_the_enabler_flies_and_recalls()
    {
        Block(0, 0, 60, 1);
        PlayerController p = Player(0, 1.6f);
        p.gameObject.AddComponent<playeranims>().player = p.gameObject;
        Rigidbody2D body = Crate(-3, 1, "Untagged");
        body.name = "Drone";
        var drone = body.gameObject.AddComponent<Drone>();
        (drone.player, drone.speed, drone.controlling, drone.mat1, drone.mat2, drone.mat3) = (p.gameObject, 4, Mat("ctrl"), Mat("1"), Mat("2"), Mat("3"));
        GameObject enabler = Obj("enabler", 3, 2), glass = Obj("glass", -1, 3);
        enabler.AddComponent<BoxCollider2D>().isTrigger = true;
        enabler.AddComponent<DroneEnable>().droneobject = body.gameObject;
        glass.AddComponent<BoxCollider2D>().isTrigger = true;
        var look = glass.AddComponent<MeshRenderer>();
        var fade = glass.AddComponent<dronefade>();
        (fade.opaque, fade.transparent) = (Mat("opaque"), Mat("clear"));
        // Pressing e before reaching the enabler must not activate the drone.
        Press(1, "e");
        Assert.False(drone.Active);
        Press(20, "d");
        var frame = body.GetComponent<MeshRenderer>();
        Assert.Same(drone.mat2, frame.material);
        Press(1, "e");
        Press(10, "w", "d");
        Assert.Same(drone.mat3, frame.material);
        Press(20, "w", "d");
        // Under control the drone flies at speed 4 on both axes with gravity 0, while the player's
        // controller and animation are off.
        Assert.True(body.velocity == new Vector2(4, 4) && body.gravityScale == 0 && !p.enabled && !p.GetComponent<playeranims>().enabled);
        Assert.Same(drone.controlling, p.GetComponent<MeshRenderer>().material);
        Assert.Same(fade.transparent, look.material);
        Press(1, "e");
        // Pressing e again hands control back and restores gravity.
        Assert.True(p.enabled && body.gravityScale == 1);
        Press(1, "r");
        // r recalls the drone to half a unit below the player.
        Assert.True(body.position == (Vector2)p.transform.position + new Vector2(0, -0.5f));
        Frames(1);
        Assert.Same(fade.opaque, look.material);
    }

    [Fact]
    public void J38_boss_ping_pongs_and_opens()
    {
        GameObject boss = Obj("boss"), lid = Obj("lid");
        var look = boss.AddComponent<MeshRenderer>();
        Material[] m = Enumerable.Range(0, 7).Select(i => Mat("m" + i)).ToArray();
        var anim = boss.AddComponent<dronebossanimate>();
        (anim.mat, anim.mat1, anim.mat2, anim.mat3, anim.mat4, anim.mat5, anim.mat6) = (m[0], m[1], m[2], m[3], m[4], m[5], m[6]);
        var open = lid.AddComponent<dronebossexpand>();
        ParticleSystem p1 = Obj("p1").AddComponent<ParticleSystem>(), p2 = Obj("p2").AddComponent<ParticleSystem>();
        (open.particle1, open.particle2) = (p1.gameObject, p2.gameObject);
        var shown = Enumerable.Range(0, 13).Select(i => { Frames(1, 0.1f); return System.Array.IndexOf(m, look.material); });
        // The materials ping-pong from 1 up to 6, down to 0 and back up.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 5, 4, 3, 2, 1, 0, 1 }, shown.ToArray());
        open.open = true;
        Frames(30);
        // Opening raises the lid to 0.22 and plays both particle systems; closing resets both.
        Assert.True(lid.transform.localPosition.y == 0.22f && p1.isPlaying && p2.isPlaying);
        open.open = false;
        Frames(30);
        Assert.True(lid.transform.localPosition.y == 0 && p1.isStopped && p2.isStopped);
    }

    /// <summary>
    /// Each wheel is hinged, has a collider, and spins at rSpeed 300 for the given car.
    /// </summary>
    static Rigidbody2D Wheel(float x, GameObject car)
    {
        GameObject wheel = Obj("wheel", x, 1.5f);
        wheel.AddComponent<CircleCollider2D>();
        wheel.AddComponent<HingeJoint2D>();
        var drive = wheel.AddComponent<WaggonWheel>();
        (drive.car, drive.rSpeed) = (car, 300);
        return wheel.AddComponent<Rigidbody2D>();
    }

    [Fact]
    public void J39_car_spins_and_breaks_up_on_an_enemy()
    {
        Block(0, 0, 40, 1);
        GameObject car = Block(0, 2.6f, 2, 1), boom = Obj("explosion");
        boom.SetActive(false);
        var shell = car.AddComponent<PolygonCollider2D>();
        var body = car.AddComponent<Rigidbody2D>();
        car.AddComponent<Waggon>().rSpeed = 600;
        var health = car.AddComponent<PlayerHealth>();
        (health.Source, health.Music) = (car.AddComponent<AudioSource>(), Clip("music", 100));
        var wreck = car.AddComponent<cardestroy>();
        Rigidbody2D front = Wheel(1, car), back = Wheel(-1, car);
        (wreck.fwheel, wreck.bwheel, wreck.explode) = (front.gameObject, back.gameObject, boom);
        Frames(30);
        Press(1, "w", "d");
        // w with d spins the body at 600 and the front wheel at 300.
        Assert.True(body.angularVelocity == 600 && front.angularVelocity == 300);
        Crate(6, 1, "enemy").velocity = new Vector2(-5, 0);
        // The loop waits up to 90 frames, stopping once the explosion shows.
        for (int i = 0; i < 90 && !boom.activeSelf; i++) Frames(1);
        Assert.False(shell.enabled || front.GetComponent<HingeJoint2D>().enabled);
        // The wreck throws the wheels apart at ±5, sends the body up at 10 with gravity 0.75, and
        // marks it dying.
        Assert.Equal((5f, -5f, 10f, 0.75f, true), (front.velocity.x, back.velocity.x, body.velocity.y, body.gravityScale, health.dying));
    }
}
