/*
 * Charges a jump while Space is held and launches the body upward on release if it has landed on a
 * surface; trigger zones tagged Air push it upward each frame.
 */
using UnityEngine;

public class LeapLordMovement : MonoBehaviour
{
    public Rigidbody2D Rb2d;
    private float airForce;
    private float _jumpCharge;
    private Vector2 _jumpForce;

    private bool isOnPlatform;

    private Rigidbody2D platformRBody;


    // Start is called before the first frame update
    void Start()
    {
        isOnPlatform = false;

        _jumpCharge = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        ChargeJump();

        if (Input.GetKeyUp(KeyCode.Space))
        {
            if (isOnPlatform)
            {
                isOnPlatform = false;
                // Charge is capped at 1.5 seconds, so launch speed reaches at most 10.5; the whole
                // velocity is replaced and x stays zero, since only _jumpForce.y is ever set.
                _jumpForce.y = 7 * _jumpCharge;
                Rb2d.velocity = _jumpForce;
                _jumpCharge = 0;
            }
        }
    }

    void ChargeJump()
    {
        if (Input.GetKey(KeyCode.Space))
        {
            if (_jumpCharge < 1.5)
               _jumpCharge += Time.deltaTime;
            else
                _jumpCharge = 1.5f;

        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Only a contact whose normal points mostly upward counts as landing, so side walls do not
        // re-enable jumping.
        if (collision.contacts[0].normal.y > 0.5f)
            isOnPlatform = true;
    }

    void OnTriggerStay2D(Collider2D collision)
    {

        airForce = 15 * Time.deltaTime;

        if (collision.gameObject.tag == "Air")
        {
            Rb2d.velocity += new Vector2(0, airForce);
        }

    }

}
