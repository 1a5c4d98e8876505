/*
 * Builds a small platform level of game objects, each with a box size, then advances it one fixed
 * 0.02 s frame per Step call. Each Step sets the held keys and marks platforms visible while they
 * overlap the camera. It then sends Update to every object, pulls the player down unless it stands
 * on a platform, and moves bodies by their velocity. Last, it resolves landings, sends collision
 * and fan messages, and returns a line of positions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// The engine's part for one small level: builds it, then runs it a frame at a time.
public class Level
{
    public readonly GameObject Player, Camera, Horizontal, Vertical, Velocity, Fan;
    private readonly GameObject[] platforms;
    private readonly Dictionary<GameObject, Vector2> boxes = new();
    /// <summary>
    /// Platforms the player stood on after the last frame; an empty set turns gravity on, and a
    /// change sends one enter or exit message.
    /// </summary>
    private readonly HashSet<GameObject> touching = new();
    private int frame;

    public Level()
    {
        // The player's bottom at -3 meets the top of Horizontal (-3.5 + 1/2), but touching starts
        // empty, so frame one pulls it down 0.0039 and the landing check snaps it back to -2.5.
        Player = Add("Player", 0, -2.5f, 1, 1);
        Player.AddComponent<LeapLordMovement>().Rb2d = Player.AddComponent<Rigidbody2D>();
        Camera = Add(null, 0, 0, 25, 14);
        CameraMove cameraMove = Camera.AddComponent<CameraMove>();
        // Fields are set here and Start is sent only once every object is built, so each script's
        // Start sees them filled in.
        cameraMove.camera = Camera;
        cameraMove.player = Player;
        Horizontal = Add(null, 0, -3.5f, 4, 1);
        HorizontalPlatform horizontal = Horizontal.AddComponent<HorizontalPlatform>();
        horizontal.speed = 5;
        horizontal.xMin = -4;
        horizontal.xMax = 14;
        Vertical = Add(null, 8, -6, 2, 1);
        VerticalPlatform vertical = Vertical.AddComponent<VerticalPlatform>();
        vertical.speed = 5;
        vertical.yMin = -6;
        vertical.yMax = 10;
        Velocity = Add(null, -5, -5, 2, 1);
        VelocityPlatform velocity = Velocity.AddComponent<VelocityPlatform>();
        velocity.speed = 4;
        velocity.xMin = -7;
        velocity.xMax = -3;
        velocity.rb2d = Velocity.AddComponent<Rigidbody2D>();
        platforms = new[] { Horizontal, Vertical, Velocity };
        foreach (GameObject platform in platforms) platform.AddComponent<SpriteRenderer>();
        Fan = Add("Air", 3, 4, 2, 6);
        Fan.AddComponent<Collider2D>();
        Fan.AddComponent<AirFanPlatform>();
        foreach (GameObject item in boxes.Keys) item.SendMessage("Start");
    }

    // One frame with these keys held (such as "space" or "a w"); returns the frame's line.
    public string Step(string keys)
    {
        // A fixed step makes 50 frames one second, which the tests' frame counts rely on.
        Time.deltaTime = 0.02f;
        Input.SetKeys(keys.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        foreach (GameObject platform in platforms) platform.GetComponent<SpriteRenderer>().isVisible = Overlap(platform, Camera);
        foreach (GameObject item in boxes.Keys) item.SendMessage("Update");
        Rigidbody2D body = Player.GetComponent<Rigidbody2D>();
        // Gravity acts on the player alone, taking 9.81 × 0.02 = 0.1962 off its vertical speed per
        // frame.
        if (touching.Count == 0) body.velocity.y -= 9.81f * Time.deltaTime;
        foreach (GameObject item in boxes.Keys)
        {
            Vector2 velocity = item.GetComponent<Rigidbody2D>()?.velocity ?? new Vector2();
            item.transform.position += new Vector3(velocity.x, velocity.y, 0) * Time.deltaTime;
        }
        foreach (GameObject platform in platforms)
        {
            Vector3 at = Player.transform.position, platformAt = platform.transform.position;
            float top = platformAt.y + boxes[platform].y / 2;
            // A landing needs the player not rising, its centre above the top, its bottom at most
            // 0.001 under it, and x centres closer than half the summed widths; for Horizontal
            // that is |dx| < 2.5.
            bool touches = body.velocity.y <= 0 && at.y > top && at.y - 0.5f <= top + 0.001f
                && Math.Abs(at.x - platformAt.x) < (boxes[platform].x + 1) / 2;
            if (touches)
            {
                Player.transform.position = new Vector3(at.x, top + 0.5f, 0);
                body.velocity.y = 0;
            }
            // HashSet Add or Remove returns false when the set already matches, so messages go out
            // only when contact starts or ends.
            if (touches ? !touching.Add(platform) : !touching.Remove(platform)) continue;
            string message = touches ? "OnCollisionEnter2D" : "OnCollisionExit2D";
            Player.SendMessage(message, new Collision2D { gameObject = platform,
                contacts = new[] { new ContactPoint2D { normal = new Vector2(0, 1) } } });
            platform.SendMessage(message, new Collision2D { gameObject = Player });
        }
        if (Overlap(Player, Fan)) Player.SendMessage("OnTriggerStay2D", Fan.GetComponent<Collider2D>());
        return $"{++frame} [{keys}] player {At(Player)} speed {At(body.velocity.x, body.velocity.y)} camera {At(Camera)} "
            + $"horizontal {At(Horizontal)} vertical {At(Vertical)} velocity {At(Velocity)}";
    }

    private GameObject Add(string tag, float x, float y, float width, float height)
    {
        GameObject item = new GameObject { tag = tag };
        item.transform.position = new Vector3(x, y, 0);
        boxes.Add(item, new Vector2(width, height));
        return item;
    }

    /// <summary>
    /// Strict comparisons keep edge-touching boxes apart; with the camera at x 25, Vertical at x 8
    /// is 17 away, not under (25 + 2) / 2 = 13.5, so it is out of view.
    /// </summary>
    private bool Overlap(GameObject a, GameObject b)
    {
        Vector3 p = a.transform.position, q = b.transform.position;
        return Math.Abs(p.x - q.x) < (boxes[a].x + boxes[b].x) / 2 && Math.Abs(p.y - q.y) < (boxes[a].y + boxes[b].y) / 2;
    }

    private static string At(GameObject item) => At(item.transform.position.x, item.transform.position.y);

    /// <summary>
    /// The invariant culture keeps a dot as decimal mark on every locale.
    /// </summary>
    private static string At(float x, float y) => string.Create(CultureInfo.InvariantCulture, $"({x:F2}, {y:F2})");
}
