/*
 * Drives a platform sideways with A and D by setting its Rigidbody2D velocity while its sprite is
 * visible, clamps x to xMin..xMax, and parents the player on contact so it rides along.
 */
using UnityEngine;

public class VelocityPlatform : MonoBehaviour
{
    public float speed;
    public float xMin;
    public float xMax;
    public Rigidbody2D rb2d;
    private Vector3 startPosition;
    private SpriteRenderer sRenderer;
    private float xspeed;

    void Start()
    {
        startPosition = transform.position;
        sRenderer = gameObject.GetComponent<SpriteRenderer>();
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey("a"))
        {
            xspeed = -speed;
        }
        else if (Input.GetKey("d"))
        {
            xspeed = speed;
        }
        else
        {
            xspeed = 0;
        }
        if (sRenderer.isVisible)
        {

            // Velocity is already in units per second, so no Time.deltaTime scaling is needed; the
            // clamp afterwards pins the position at the range edges.
            rb2d.velocity = new Vector2(xspeed, 0);
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, xMin, xMax), transform.position.y, 0);
        }
        else
        {
            rb2d.velocity = new Vector2(0,0);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Passing true keeps the player's world position unchanged when it becomes a child.
            collision.transform.SetParent(transform, true);
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        collision.transform.SetParent(null);
    }
}
