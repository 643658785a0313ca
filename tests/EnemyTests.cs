/*
 * Walks an enemy on long ground toward a wall at x 3 and checks several stages in turn. First it
 * checks the speed of 2 and the swap between its two walk materials. Next it checks the turn to
 * direction -1 back past x 1.9. It then drops a player on it from y 4 to check the stomp: dead
 * material, collider off, the player unhurt and above y 3, and the enemy destroyed 60 frames
 * later.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : LevelTest
{
    [Fact]
    public void J8_walker_walks_turns_at_walls_animates_and_dies_when_stomped()
    {
        Block(0, 0, 60, 1);
        Block(3, 2, 1, 3);
        GameObject walker = Obj("Walker", 0, 1, "enemy");
        walker.AddComponent<BoxCollider2D>();
        var body = walker.AddComponent<Rigidbody2D>();
        var renderer = walker.AddComponent<MeshRenderer>();
        Enemy enemy = walker.AddComponent<Enemy>();
        (enemy.enemySpeed, enemy.xMoveDirection) = (2, 1);
        (enemy.walk1, enemy.walk2, enemy.dead) = (Mat("walk1"), Mat("walk2"), Mat("dead"));

        Frames(10);
        Assert.Equal(2, body.velocity.x);
        Material first = renderer.material;
        Frames(16);
        Assert.NotSame(first, renderer.material);
        Frames(60);
        Assert.Equal(-1, enemy.xMoveDirection);
        Assert.True(walker.transform.position.x < 1.9f);

        PlayerController player = Player(walker.transform.position.x, 4);
        Frames(40);
        Assert.True(enemy.isDead);
        Assert.Same(enemy.dead, renderer.material);
        Assert.False(walker.GetComponent<BoxCollider2D>().enabled);
        Assert.False(player.GetComponent<PlayerHealth>().dying);
        Assert.True(player.transform.position.y > 3);
        Frames(60);
        Assert.True(walker == null);
    }
}
