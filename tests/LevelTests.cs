/*
 * Drives a fresh Level by holding keys for counts of 0.02 s frames, then checks positions and
 * speeds of the player, camera and platforms.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from the constructor's
    /// layout.
    /// </summary>
    private readonly Level level = new Level();

    private Vector2 Speed => level.Player.GetComponent<Rigidbody2D>().velocity;

    private void Hold(string keys, int frames)
    {
        for (int i = 0; i < frames; i++) level.Step(keys);
    }

    private static Vector3 At(GameObject item) => item.transform.position;

    [Fact]
    public void ChargedJumpRisesFallsAndLandsOnThePlatform()
    {
        Hold("space", 30);
        Hold("", 1);
        // Both expected jump speeds are 7 per second of charge: 30 frames give 0.6 s and 4.2, the
        // 1.5 s cap gives 10.5; no gravity applies on the release frame, as the player still
        // counts as standing.
        Assert.Equal(4.2f, Speed.y, 0.01f);
        Hold("", 10);
        Assert.True(At(level.Player).y > -2);
        Hold("", 60);
        Assert.Equal(-2.5f, At(level.Player).y, 0.01f);
        Assert.Equal(0, Speed.y);
    }

    [Fact]
    public void ChargeStopsAtOneAndAHalfSecondsAndThereIsNoJumpInTheAir()
    {
        Hold("space", 100);
        Hold("", 1);
        Assert.Equal(10.5f, Speed.y, 0.01f);
        level.Player.SendMessage("OnCollisionEnter2D",
            new Collision2D { contacts = new[] { new ContactPoint2D { normal = new Vector2(1, 0) } } });
        Hold("space", 10);
        Hold("", 1);
        // The sideways contact gives no jump, so the speed only loses 11 frames of gravity, 0.1962
        // each.
        Assert.Equal(10.5f - 11 * 9.81f * 0.02f, Speed.y, 0.01f);
    }

    [Fact]
    public void FanCarriesThePlayerUpAScreenAndTheCameraComesBackDown()
    {
        Hold("d", 30);
        Hold("space", 80);
        Hold("", 60);
        Assert.Equal(14, At(level.Camera).y);
        Hold("", 120);
        Assert.Equal(0, At(level.Camera).y);
    }

    [Fact]
    public void HorizontalPlatformCarriesThePlayerToItsClampAndTheCameraComesBack()
    {
        Hold("d", 40);
        Assert.Equal(4, At(level.Horizontal).x, 0.01f);
        Assert.Equal(3.9f, At(level.Player).x, 0.01f);
        Hold("d", 160);
        Assert.Equal(14, At(level.Horizontal).x);
        Assert.Equal(25, At(level.Camera).x);
        Hold("a", 40);
        Assert.Equal(0, At(level.Camera).x);
    }

    [Fact]
    public void VerticalPlatformCatchesThePlayerLiftsAndLowersToItsClamp()
    {
        Hold("d", 80);
        Hold("space", 50);
        Hold("a", 100);
        Assert.Equal(-5, At(level.Player).y, 0.01f);
        Hold("w", 30);
        // 30 frames at speed 5 lift Vertical 3 from -6; the player stands on its top, 0.5 above,
        // with its centre 0.5 higher.
        Assert.Equal(-3, At(level.Vertical).y, 0.01f);
        Assert.Equal(-2, At(level.Player).y, 0.01f);
        Hold("s", 100);
        Assert.Equal(-6, At(level.Vertical).y);
    }

    [Fact]
    public void VelocityPlatformMovesAtItsSpeedToItsClampAndOnlyInView()
    {
        Hold("a", 10);
        Assert.Equal(-5.8f, At(level.Velocity).x, 0.01f);
        Hold("a", 40);
        Hold("", 1);
        Assert.Equal(-7, At(level.Velocity).x);
        Hold("d", 200);
        Vector3 velocityAt = At(level.Velocity), verticalAt = At(level.Vertical);
        // After 200 frames of d the camera is at x 25, as the horizontal test shows, so neither
        // platform overlaps it and neither moves.
        Hold("a w", 5);
        Assert.Equal(velocityAt.x, At(level.Velocity).x);
        Assert.Equal(verticalAt.y, At(level.Vertical).y);
    }
}
