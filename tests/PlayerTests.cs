/*
 * Tests of the player controller's walking, running and jump height, upright and upside down, and
 * of the camera follow script, which eases toward the player within bounds. The camera also holds
 * its y during a jump and freezes its x while the player is dying. Each test steps frames with
 * held keys and compares positions and velocities.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : LevelTest
{
    [Fact]
    public void J1_walks_runs_and_jumps_higher_while_jump_is_held()
    {
        Block(0, 0, 60, 1);
        PlayerController player = Player(0, 1.6f);
        var body = player.GetComponent<Rigidbody2D>();
        Frames(30);
        Assert.True(player.isGrounded);

        Press(1, "d");
        // Walking sets x speed 10, and holding Run raises it to 15.
        Assert.Equal(10, body.velocity.x);
        // Moving right gives a negative x scale with facingLeft false.
        Assert.True(player.transform.localScale.x < 0 && !player.facingLeft);
        Press(1, "d", "Run");
        Assert.Equal(15, body.velocity.x);
        Press(1, "a");
        Assert.True(player.transform.localScale.x > 0 && player.facingLeft);
        Frames(30);

        float ground = player.transform.position.y;
        // Peak holds space and releases it after the given number of frames. It returns the
        // largest rise over 90 frames; with up at -1 the rise is measured downward, for an
        // upside-down player.
        float Peak(int held, float up = 1)
        {
            float start = player.transform.position.y, top = 0;
            Input.Hold("space");
            for (int i = 0; i < 90; i++)
            {
                if (i == held) Input.Release("space");
                Frames(1);
                top = System.Math.Max(top, up * (player.transform.position.y - start));
            }
            return top;
        }
        float tapped = Peak(1);
        Assert.Contains(player.jumpsound, player.GetComponent<AudioSource>().played);
        Assert.True(player.isGrounded);
        // A tapped jump lands back at the starting height within two decimals.
        Assert.Equal(ground, player.transform.position.y, 2);
        float held = Peak(60);
        Assert.True(tapped > 1);
        // Holding jump for 60 frames must rise more than one unit higher than a tap.
        Assert.True(held > tapped + 1);

        // Upside down under a ceiling, with gravity up, a held jump also goes further than a tap.
        Block(0, 12, 60, 1);
        player.transform.position = new Vector3(0, 10.4f, 0);
        // A negative y scale plus upward gravity stands the player on the underside of the
        // ceiling.
        player.transform.localScale = new Vector3(player.transform.localScale.x, -2, 1);
        Physics2D.gravity = new Vector2(0, 9.81f);
        Frames(30);
        Assert.True(player.isGrounded);
        tapped = Peak(1, -1);
        Assert.True(tapped > 1);
        Assert.True(Peak(60, -1) > tapped + 1);
    }

    [Fact]
    public void J4_camera_eases_to_the_target_holds_y_in_a_jump_and_stops_x_while_dying()
    {
        Block(0, 0, 60, 1);
        PlayerController player = Player(0, 1.6f);
        GameObject cam = Obj("Camera", 0, 1.5f, "MainCamera");
        cam.transform.position = new Vector3(0, 1.5f, -10);
        cam.AddComponent<Camera>();
        CameraSystem follow = cam.AddComponent<CameraSystem>();
        (follow.xMin, follow.xMax, follow.yMin, follow.yMax) = (-5, 3, 0, 20);
        Frames(30);

        Press(20, "d");
        float lag = player.transform.position.x - cam.transform.position.x;
        // The camera follows but lags behind the player.
        Assert.True(lag > 0.5f && cam.transform.position.x > 0.5f);
        Frames(120);
        // x is clamped to xMax 3 however far the player walks.
        Assert.Equal(3, cam.transform.position.x, 1);

        float y = cam.transform.position.y;
        Input.Hold("space");
        Frames(15);
        Assert.True(player.transform.position.y > y + 1);
        // The camera's y stays put while the player is in the air.
        Assert.Equal(y, cam.transform.position.y, 2);
        Input.Release("space");

        player.GetComponent<PlayerHealth>().dying = true;
        follow.xMax = 50;
        player.transform.position = new Vector3(20, 10, 0);
        Frames(10);
        // While dying, x stays at 3 even though xMax was raised and the player jumped to x 20.
        Assert.Equal(3, cam.transform.position.x, 1);

        player.GetComponent<PlayerHealth>().dying = false;
        // With nolerp the camera reaches the player's x in a single frame.
        follow.nolerp = true;
        Frames(1);
        Assert.Equal(player.transform.position.x, cam.transform.position.x, 3);
    }
}
