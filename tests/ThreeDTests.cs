/*
 * Exercises the 3D level scripts with xUnit facts that build small scenes from tagged boxes, drive
 * mouse input and frame counts, then check component state, played clips and the active scene
 * name. Builders such as Gun, Hunt, Button, Cage and Connor create the objects and fill the fields
 * each script reads, so each fact only builds, advances frames and asserts. Drop runs frames
 * itself before it returns, which moves the timing of any step that follows it.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

public class ThreeDTests : LevelTest
{
    /// <summary>
    /// Adds a BoxCollider to the object from Obj, set as a trigger on request; a Rigidbody, always
    /// kinematic, is added only when kinematic is true.
    /// </summary>
    static GameObject Box(string tag, float x, float y = 0, bool trigger = false, bool kinematic = false)
    {
        GameObject go = Obj(tag, x, y, tag);
        go.AddComponent<BoxCollider>().isTrigger = trigger;
        if (kinematic) go.AddComponent<Rigidbody>().isKinematic = true;
        return go;
    }

    /// <summary>
    /// Read fresh on each use, so a fact can tell when a script has loaded another level.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Parents a camera under a Player holding physGun and places a canPickup crate 5 units ahead
    /// along z.
    /// </summary>
    static (physGun, Rigidbody) Gun()
    {
        GameObject cam = Obj("Cam");
        cam.AddComponent<LineRenderer>();
        cam.AddComponent<ParticleSystem>();
        var gun = Obj("Player").AddComponent<physGun>();
        cam.transform.parent = gun.transform;
        (gun.RegularCam, gun.lineStart) = (gun.VMCam = cam.AddComponent<Camera>(), cam.transform);
        var crate = Box("canPickup", 0).AddComponent<Rigidbody>();
        crate.transform.position = Vector3.forward * 5;
        return (gun, crate);
    }

    [Fact]
    public void J40_physics_gun_holds_at_the_aim()
    {
        var (gun, crate) = Gun();
        Input.mousePosition = new Vector3(400, 420);
        Press(60, "mouse 0");
        Assert.True(!crate.useGravity && crate.mass == 0.1f);
        Assert.Equal(2, crate.transform.position.y, 1);
        var line = gun.GetComponentInChildren<LineRenderer>();
        Assert.True(line.enabled && line.positionCount == 45);
        Frames(1);
        Assert.True(crate.useGravity && !line.enabled && crate.mass == 1);
    }

    [Fact]
    public void Gun_hold_limits_and_launch()
    {
        var (gun, crate) = Gun();
        // Gun and crate move together, so the crate stays 5 units ahead.
        gun.transform.position = new Vector3(600, 0, 0);
        crate.transform.position = new Vector3(600, 0, 5);
        gun.retract = 3;
        Input.Hold("mouse 0");
        Frames(1);
        // With retract set to 3, the first held frame gives a hold distance of 3.
        Assert.Equal(3, gun.distance);
        Input.SetAxis("Mouse ScrollWheel", 1);
        Frames(10);
        // Ten frames of scrolling up leave the distance at its cap of 50, and sixty frames of
        // scrolling down leave it at its floor of 1.5.
        Assert.Equal(50, gun.distance);
        Input.SetAxis("Mouse ScrollWheel", -1);
        Frames(60);
        Assert.Equal(1.5f, gun.distance);
        Press(2, "mouse 1");
        // The right button launches the crate mostly along z, with sideways speed under 1, and
        // restores gravity.
        Assert.True(gun.GetComponentInChildren<ParticleSystem>().isPlaying && crate.useGravity && crate.velocity.z > 20 && Mathf.Abs(crate.velocity.x) < 1);
    }

    static EnemyAI Hunt()
    {
        // The player sits at x 2 and the hunter at x 10, 8 units apart.
        GameObject player = Box("Player", 2, 0, true, true), slav = Box("Slav", 10);
        player.AddComponent<RussianHealthCare>().LevelName = "Gulag";
        slav.AddComponent<AudioSource>();
        slav.AddComponent<NavMeshAgent>();
        slav.AddComponent<MeshRenderer>();
        var ai = slav.AddComponent<EnemyAI>();
        (ai.M_Player, ai.VisDistance, ai.RayDistance) = (player.transform, 3, 50);
        return ai;
    }

    static physdeath Drop(float y)
    {
        var go = Box("canPickup", 10, y, true);
        go.AddComponent<Rigidbody>();
        var death = go.AddComponent<physdeath>();
        (death.deadlyspeed, death.bones) = (5, Mat("bones"));
        // Sixty frames let the box fall and land before the physdeath is returned.
        Frames(60);
        return death;
    }

    [Fact]
    public void J41_hunters_chase_die_and_end()
    {
        var ai = Hunt();
        Box("End", -1, 0, true).AddComponent<russiaendtrigger>().LevelName = "Free";
        // A drop from height 4 disables the hunter, its collider and its agent, and swaps in the
        // bones material.
        var death = Drop(4);
        Assert.True(ai.GetComponent<NavMeshAgent>().destination == ai.M_Player.position);
        Assert.False(ai.enabled || ai.GetComponent<BoxCollider>().enabled || ai.GetComponent<NavMeshAgent>().enabled);
        Assert.Same(death.bones, ai.GetComponentInChildren<MeshRenderer>().material);
        // Moving the player to x -1 puts it inside the End trigger, which loads "Free".
        ai.M_Player.position = -Vector3.right;
        Frames(1);
        Assert.Equal("Free", Scene);
    }

    [Fact]
    public void Hunter_sight_deadlyspeed_touch()
    {
        var ai = Hunt();
        var agent = ai.GetComponent<NavMeshAgent>();
        // With a wall at x 5 and a sight range of 3, the agent's destination stays at the hunter's
        // own position; a range of 11 covers the 8-unit gap and starts the chase.
        Box("Wall", 5);
        Frames(1);
        Assert.True(agent.destination == ai.transform.position);
        ai.VisDistance = 11;
        Frames(1);
        Assert.True(agent.destination == ai.M_Player.position);
        // The lower drop leaves the hunter enabled.
        Drop(1.6f);
        Assert.True(ai.enabled);
        // At x 3 the hunter touches the player at x 2, and RussianHealthCare loads "Gulag".
        ai.transform.position = Vector3.right * 3;
        Frames(1);
        Assert.Equal("Gulag", Scene);
    }

    [Fact]
    public void J42_gun_pickup_once()
    {
        var pickup = Box("Pickup", 5, 0, true).AddComponent<GunDelete>();
        (pickup.model, pickup.visGun, pickup.message) = (Obj("model"), Obj("gun"), Obj("message"));
        pickup.visGun.SetActive(false);
        pickup.message.SetActive(false);
        var collect = Box("Player", 5, 0, false, true).AddComponent<GunCollect>();
        Box("Gun", 6);
        // After 230 frames the gun is collected and the message shows; 15 more frames hide it, and
        // a second Player does not show it again.
        Frames(230);
        Assert.True(collect.Gun);
        Assert.True(!pickup.model.activeSelf && pickup.visGun.activeSelf && pickup.message.activeSelf);
        Frames(15);
        Assert.False(pickup.message.activeSelf);
        Box("Player", 5, 0, false, true);
        Frames(1);
        Assert.False(pickup.message.activeSelf);
    }

    static GameObject Button(float x)
    {
        var button = Box("Button", x, 0, true).AddComponent<connorbutton>();
        button.gameObject.AddComponent<AudioSource>();
        (button.child, button.unlocked, button.locked, button.press) = (Obj("Light"), Mat("on"), Mat("off"), Clip("press"));
        button.child.AddComponent<MeshRenderer>();
        // A crate dropped from y 3 lands on the button below it.
        Box("canPickup", x, 3).AddComponent<Rigidbody>();
        return button.gameObject;
    }

    static (cagelift, connorbutton) Cage()
    {
        // The floor at y -1 is 20 wide and lies under all four buttons at x 0, 2, 4 and 6.
        Obj("Floor", 3, -1, width: 20).AddComponent<BoxCollider>();
        var lift = Obj("Cage", 3, 1).AddComponent<cagelift>();
        lift.gameObject.AddComponent<AudioSource>();
        (lift.button, lift.button1, lift.button2, lift.button3, lift.opensound) = (Button(0), Button(2), Button(4), Button(6), Clip("open"));
        return (lift, lift.button.GetComponent<connorbutton>());
    }

    static connorend Connor()
    {
        var go = Box("Connor", 10, 1, false, true);
        go.AddComponent<AudioSource>();
        go.AddComponent<Animator>();
        var end = go.AddComponent<connorend>();
        (end.player, end.hitsound, end.black) = (Box("Player", 20, 1), Clip("hit"), Obj("black"));
        Box("canPickup", 10, 2).AddComponent<Rigidbody>();
        return end;
    }

    [Fact]
    public void J43_cage_and_connorend()
    {
        var (lift, button) = Cage();
        Frames(660);
        Assert.Same(button.unlocked, button.child.GetComponent<Renderer>().material);
        Assert.Contains(button.press, button.GetComponent<AudioSource>().played);
        Assert.Equal(new[] { lift.opensound }, lift.GetComponent<AudioSource>().played);
        // After 660 frames the cage has risen to y 7 and played opensound exactly once.
        Assert.Equal(7, lift.transform.position.y, 3);
        var end = Connor();
        Frames(30);
        Assert.Contains(end.hitsound, end.GetComponent<AudioSource>().played);
        Assert.True(!end.GetComponent<Animator>().enabled && Scene == "connorend");
    }

    [Fact]
    public void Cage_four_buttons_and_timeout()
    {
        for (int i = 0; i < 4; i++)
        {
            var (lift, _) = Cage();
            // Each loop pass untags a different crate, so each single missing crate keeps the lift
            // locked; Engine.Reset runs between passes.
            GameObject.FindGameObjectsWithTag("canPickup")[i].tag = "Untagged";
            Frames(60);
            Assert.False(lift.unlocked);
            Engine.Reset();
        }
        var button = Cage().Item2;
        Frames(60);
        // Lifting the crate off the button clears pressed and puts back the locked material.
        GameObject.FindGameObjectWithTag("canPickup").transform.position = Vector3.up * 9;
        Frames(1);
        Assert.True(!button.pressed && button.child.GetComponent<Renderer>().material == button.locked);
        // The player's collider is off, so no touch happens; the level still reaches "connorend"
        // after 305 frames.
        Connor().player.GetComponent<BoxCollider>().enabled = false;
        Frames(305);
        Assert.Equal("connorend", Scene);
    }
}
