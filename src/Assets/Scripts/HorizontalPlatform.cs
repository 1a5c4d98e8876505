/*
 * Slides a platform left and right while A or D is held, but only while its sprite is visible,
 * keeps x inside xMin..xMax, and carries the player by parenting it on contact.
 */
using UnityEngine;

public class HorizontalPlatform : MonoBehaviour
{
    public Rigidbody2D Rb2d;
    public float speed;
    private Vector3 _movement;
    private Vector3 _currentposition;
    public float xMin;
    public float xMax;
    private Vector3 _startPosition;
    private Rigidbody2D rb;
    private SpriteRenderer sRenderer;
    private bool contact;

    // Start is called before the first frame update
    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        sRenderer = gameObject.GetComponent<SpriteRenderer>();
        _startPosition = transform.position;
        _currentposition = transform.position;
        _movement = new Vector3();
    }

    // Update is called once per frame
    private void Update()
    {
        _currentposition = transform.position;
        if (Input.GetKey("a"))
        {
            // Scaling by Time.deltaTime makes speed a rate in units per second, independent of
            // frame rate; A wins when both keys are held.
            _movement.x = -speed * Time.deltaTime;
        }
        else if (Input.GetKey("d"))
        {
            _movement.x = speed * Time.deltaTime;
        }
        else
        {
            _movement.x = 0;
        }
        if (sRenderer.isVisible) {
            _currentposition += _movement;
            // Clamp keeps x in range, e.g. with xMin 0 and xMax 10 an x of 10.2 becomes 10; z is
            // forced to 0.
            _currentposition = new Vector3(Mathf.Clamp(_currentposition.x, xMin, xMax), _currentposition.y, 0);
            transform.position = _currentposition;
        }

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Parenting makes the player move with the platform; the exit handler unparents
            // whatever object leaves.
            collision.transform.SetParent(transform);
        }
        else
        {
            contact = true;
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        contact = false;
        collision.transform.SetParent(null);
    }
}
