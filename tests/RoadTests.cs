/*
 * Plays the road level in scene 3: driving, shooting with a five-round clip, the car's lives,
 * enemy cars, the looping road, the enemy waves and the portal to the final scene. Car lives are
 * read from its CarsController. After a death, Num_scene shows which level the death screen
 * returns to. Loading this scene already raises the saved progress to 3.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class RoadTests : GameTest
{
    static CarsController Car => Play.Get<CarsController>("Car");

    [Fact]
    public void J18_CarDrivesAndShoots()
    {
        Play.Scene(3);
        Assert.Equal(3, PlayerPrefs.GetInt("Num_levelYA"));
        float y = Play.At("Car").y;
        Play.Run("axis Vertical 1", "wait 1", "axis Vertical 0");
        Assert.InRange(Play.At("Car").y - y, 6.6f, 7.1f);
        TextMeshPro text = Play.Get<TextMeshPro>("AmmoText");
        Assert.Equal("5", text.text);
        Play.Run("press 0");
        Assert.Equal("4", text.text);
        Assert.True(Play.Get<Rigidbody2D>("Bullet").velocity.y > 40);
        Play.Run("press 0");
        // A second shot fired at once is refused. R shows Reload, and within 2 s the clip is back
        // at 5.
        Assert.Equal("4", text.text);
        Play.Run("key R");
        Assert.Equal("Reload", text.text);
        Play.Run("wait 2");
        Assert.Equal("5", text.text);
    }

    [Fact]
    public void J18_LivesOnTheRoad()
    {
        Play.Scene(3);
        Play.Teleport("EnemyPatrol", 0, -12);
        Play.Run("wait 0.1");
        Assert.Equal(2, Car.Lives);
        Assert.False(Play.Active("Heat3"));
        Play.Teleport("Car", 6, 0);
        Play.Run("wait 0.1");
        Assert.Equal(3, Car.Lives);
        Assert.Null(Play.Find("Heart"));
        // At 1 life, a hit from the enemy car placed at (6, 1) ends the run: scene 1 loads with
        // Num_scene 3.
        Car.Lives = 1;
        Play.Teleport("EnemyCar", 6, 1);
        Play.Run("wait 0.1");
        Assert.Equal(1, Play.Scene());
        Assert.Equal(3, PlayerController.Num_scene);
    }

    [Fact]
    public void J18_EnemyCarsBounceOffAndDieFromBullets()
    {
        Play.Scene(3);
        Play.Teleport("EnemyCar", 0, -10);
        Play.Run("wait 0.04");
        // The y is read after 0.04 s. The enemy car must be higher 0.1 s later, with the player's
        // car down one life.
        float y = Play.At("EnemyCar").y;
        Play.Run("wait 0.1");
        Assert.True(Play.At("EnemyCar").y > y);
        Assert.Equal(2, Car.Lives);
        Play.Get<EnemyCarMili>("EnemyCar").Lives = 1;
        Play.Teleport("EnemyCar", 0, -4);
        Play.Run("press 0", "wait 0.2");
        Assert.Null(Play.Find("EnemyCar"));
    }

    [Fact]
    public void J18_RoadLoops()
    {
        Play.Scene(3);
        Play.Run("wait 1");
        Assert.InRange(Play.At("Road").y, -10.8f, -10.2f);
        Play.Run("wait 1.2");
        foreach (GameObject piece in GameObject.FindGameObjectsWithTag("Road")) Assert.InRange(piece.transform.position.y, -19, 21);
    }

    [Fact]
    public void J18_WavesGrowUntilTheLastAndThePatrolLeaves()
    {
        Play.Scene(3);
        Assert.NotNull(Play.Find("EnemyPatrol"));
        // Each pass counts the wave's enemies, kills them and waits 2.1 s for the next wave: 1, 2,
        // then 3 enemies, then none. The patrol is gone from the first wave on.
        foreach (int wave in new[] { 1, 2, 3, 0 })
        {
            Assert.Equal(wave, GameObject.FindGameObjectsWithTag("Enemy").Length);
            foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) enemy.GetComponent<ClassEnemy>().Lives = 0;
            Play.Run("wait 2.1");
            Assert.Null(Play.Find("EnemyPatrol"));
        }
    }

    [Fact]
    public void J18_ThePortalAtTheRoadsEndLeadsToTheFinal()
    {
        Play.Scene(3);
        Play.Teleport("Car", 0, 15);
        Play.Run("wait 0.1");
        Assert.Equal(4, Play.Scene());
    }
}
