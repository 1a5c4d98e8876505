/*
 * Moves a platform up with W and down with S while its sprite is visible, keeps y inside
 * yMin..yMax, and parents the player on contact so it is carried along.
 */
using UnityEngine;

public class VerticalPlatform : MonoBehaviour
{
    public Rigidbody2D Rb2d;
    public float speed;
    private Vector3 _movement;
    private Vector3 _currentposition;
    public float yMin;
    public float yMax;
    private Vector3 _startposition;
    private bool contact;
    private SpriteRenderer sRenderer;


    // Start is called before the first frame update
    private void Start()
    {
        _currentposition = transform.position;
        _startposition = transform.position;
        sRenderer = gameObject.GetComponent<SpriteRenderer>();
        _movement = new Vector3();
    }

    // Update is called once per frame
    private void Update()
    {
        // Reading the transform each frame picks up any movement made elsewhere before this
        // frame's step is added.
        _currentposition = transform.position;
        if (Input.GetKey("s"))
        {
            _movement.y = -speed * Time.deltaTime;
        }
        else if (Input.GetKey("w"))
        {
            _movement.y = speed * Time.deltaTime;
        }
        else
        {
            _movement.y = 0;
        }
        if (sRenderer.isVisible)
        {
            _currentposition += _movement;
            // Clamp example: with yMin -2 and yMax 3, a y of 3.1 becomes 3; z is set to 0.
            _currentposition = new Vector3(_currentposition.x, Mathf.Clamp(_currentposition.y, yMin, yMax), 0);
            transform.position = _currentposition;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.transform.SetParent(transform);
        }
        else
        {
            contact = true;
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        contact = false;
        // Any object leaving, player or not, is detached from whatever parent it has.
        collision.transform.SetParent(null);
    }

}
