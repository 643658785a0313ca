/*
 * Checks the decorative and physics-toy scripts by building bare objects, setting the fields a
 * scene would set, and stepping a few long frames. After those frames, materials, rotations,
 * positions, texture offsets and camera colors are compared with exact values. The physics test
 * shares one speaker between the ball and the sheep and checks the order of the clips it played.
 * The gizmo test reads the captured console output.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EffectTests : LevelTest
{
    [Fact]
    public void J44_taser_shows_all_four_and_light_flickers()
    {
        Material[] m = { Mat("1"), Mat("2"), Mat("3"), Mat("4") };
        var taser = Obj("taser").AddComponent<taser>();
        (taser.mat1, taser.mat2, taser.mat3, taser.mat4) = (m[0], m[1], m[2], m[3]);
        var light = Obj("light").AddComponent<flickeringmaterial>();
        (light.mat1, light.mat2) = (m[0], m[1]);
        MeshRenderer t = taser.gameObject.AddComponent<MeshRenderer>(), f = light.gameObject.AddComponent<MeshRenderer>();
        var seen = new HashSet<Material>();
        // Two hundred half-second frames are stepped. The light must change material on every
        // frame and stay on its two materials, and over the whole run the taser must show all four
        // of its materials at least once.
        for (int i = 0; i < 200; i++)
        {
            Material last = f.material;
            Frames(1, 0.5f);
            seen.Add(t.material);
            Assert.True(f.material != last && (f.material == m[0] || f.material == m[1]));
        }
        Assert.True(seen.IsSupersetOf(m));
    }

    [Fact]
    public void J45_models_spin_rise_shake_copy_and_face()
    {
        GameObject model = Obj("model"), pivot = Obj("pivot"), sign = Obj("sign"), eye = Obj("eye", 2), player = Obj("Player", 3, 0, "Player");
        model.transform.rotation = Quaternion.Euler(0, 0, 90);
        model.AddComponent<modelspin>();
        var copy = Obj("copy").AddComponent<Rotationcopy>();
        var riser = Obj("riser").AddComponent<rize>();
        var board = Obj("board").AddComponent<Billboard>();
        (copy.sourceobject, riser.speed, board.player) = (model, 2, player);
        pivot.AddComponent<Pivotremakelol>().starting = true;
        sign.transform.parent = pivot.transform;
        sign.AddComponent<texureup>();
        eye.transform.parent = Obj("head", 2).transform;
        eye.AddComponent<eyefollow>();
        Transform shaker = Obj("shaker", 3, 4).AddComponent<shake>().transform;
        Input.Hold("d");
        // d is held during the one 0.5 s frame. The expected results of that frame are 25 degrees
        // of spin added to the model's existing 90-degree z turn, -50 degrees on the pivot, the
        // sign child kept upright, and a rise to y 1 from y 0 at speed 2.
        Frames(1, 0.5f);
        Assert.True(model.transform.rotation == Quaternion.Euler(0, 25, 0) * Quaternion.Euler(0, 0, 90) && copy.transform.rotation == model.transform.rotation);
        Assert.True(pivot.transform.rotation == Quaternion.Euler(0, 0, -50) && sign.transform.rotation == Quaternion.identity);
        // The board is at x 0 and the player at x 3, and the board's forward axis must point to
        // negative x, away from the player.
        Assert.True(riser.transform.position.y == 1 && board.transform.forward.x < -0.999f && eye.transform.localPosition == new Vector3(0.2f, 0, -0.1f));
        Assert.Equal(0.0625f, (shaker.position - new Vector3(3, 4)).magnitude);
        // With the player moved far to the left, the eye is expected to settle at local x -0.4.
        // Over the 40 seconds of frames, the shaker must stay within 0.5 of its home at (3, 4).
        player.transform.position = new Vector3(-10, 0);
        Frames(400, 0.1f);
        Assert.True(Mathf.Abs(shaker.position.x - 3) <= 0.5f && Mathf.Abs(shaker.position.y - 4) <= 0.5f);
        Assert.Equal(-0.4f, eye.transform.localPosition.x);
    }

    [Fact]
    public void J46_background_scrolls_and_sky_cycles_hue()
    {
        GameObject cam = Obj("Camera", 200, 100);
        var view = cam.AddComponent<Camera>();
        var scroll = Obj("background").AddComponent<Camerascroll>();
        (scroll.Camera, scroll.mat, scroll.speed, scroll.yspeed, scroll.Vmov) = (cam, Mat("sky"), 0.5f, 2, true);
        var rainbow = cam.AddComponent<camerarainbow>();
        (rainbow.Speed, rainbow.brightness, rainbow.cam) = (0.5f, 1, cam);
        // A single 0.5 s frame at speeds 0.5 and 2, with vertical movement on, is expected to give
        // a texture offset of (1, 2) and a background color of (0.5, 1, 0).
        Frames(1, 0.5f);
        Assert.True(scroll.mat.mainTextureOffset == new Vector2(1, 2) && view.backgroundColor.Equals(new Color(0.5f, 1, 0)));
    }

    [Fact]
    public void J47_ball_sheep_bouncer_and_tnt()
    {
        Block(0, 0, 40, 1);
        Block(100, 0, 4, 1, "target");
        Block(200, 0, 4, 1, "bounce");
        var speaker = Obj("speaker").AddComponent<AudioSource>();
        Rigidbody2D ball = Crate(0, 3), sheep = Crate(100, 3), tnt = Crate(300, 5), bouncer = Crate(200, 1);
        var camel = ball.gameObject.AddComponent<Camelball>();
        var hit = sheep.gameObject.AddComponent<Sheephit>();
        (camel.clink, camel.playersource, hit.source, hit.baa) = (Clip("clink"), speaker, speaker, Clip("baa"));
        bouncer.gameObject.AddComponent<ObjectPhysics>();
        tnt.gameObject.AddComponent<tnttimer>().timer = 1;
        // Frames are stepped until the sheep's collider turns off, up to 60. The sheep and ball
        // positions and velocities are read at that point.
        for (int i = 0; i < 60 && sheep.GetComponent<BoxCollider2D>().enabled; i++) Frames(1);
        Assert.Equal((10f, -360f, 5f, 3f), (sheep.velocity.y, sheep.angularVelocity, tnt.position.y, ball.position.y));
        Assert.True(bouncer.position.y > 2);
        Frames(270);
        Assert.True(tnt.position.y < 0);
        // The ball is then rolled right at 16. After that, the shared speaker's played list must
        // hold exactly the sheep's baa followed by the ball's clink, at volume 0.5.
        ball.velocity = new Vector2(16, 0);
        Frames(60);
        Assert.Equal(new[] { hit.baa, camel.clink }, speaker.played);
        Assert.Equal(0.5f, speaker.volume);
    }

    [Fact]
    public void J48_gizmo_draws_the_light_icon()
    {
        // OnDrawGizmos is sent directly, and the output must name the light icon at the lamp's (1,
        // 2) position, formatted to two decimals.
        Obj("lamp", 1, 2).AddComponent<editorgizmo>().gameObject.SendMessage("OnDrawGizmos");
        Assert.Contains("Icon Light Gizmo.tiff at (1.00, 2.00, 0.00)", log.ToString());
    }
}
