using System.Collections;
using UnityEngine;

/// <summary>
/// Moves a Rigidbody2D by velocity, ramping each axis to its maximum over a set time and back to
/// zero when input stops.
/// </summary>
public class PlayerController : MonoBehaviour
{
    private Rigidbody2D rb2d;
    //Inputs
    public string verticalInputAxis;
    public string horizontalInputAxis;
    //Horizontal Movement
    private float horizontalVelocity;
    public float horizontalVelocityMax;
    private float horizontalAcceleration;
    public float horizontalAccelerationTime;
    private float horizontalDeceleration;
    public float horizontalDecelerationTime;
    private bool isHorizontalAccelerating;
    private bool isHorizontalDecelerating;
    //Vertical Movement
    private float verticalVelocity;
    public float verticalVelocityMax;
    private float verticalAcceleration;
    public float verticalAccelerationTime;
    private float verticalDeceleration;
    public float verticalDecelerationTime;
    private bool isVerticalAccelerating;
    private bool isVerticalDecelerating;

    // Start is called before the first frame update
    private void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        // Both axes are updated before the velocity is written, so each physics step applies one
        // combined vector.
        VerticalMovement(Input.GetAxisRaw(verticalInputAxis));
        HorizontalMovement(Input.GetAxisRaw(horizontalInputAxis));
        rb2d.velocity = new Vector2(horizontalVelocity, verticalVelocity);
    }

    private void HorizontalMovement(float input)
    {
        // Rates are recomputed every step so tuning changes in the inspector apply at once; a time
        // of zero divides by zero.
        horizontalDeceleration = horizontalVelocityMax / horizontalDecelerationTime;
        // For example, max 5 and time 0.5 give 10 units per second squared, so full speed takes
        // about half a second.
        horizontalAcceleration = horizontalVelocityMax / horizontalAccelerationTime;

        if (input != 0)
        {
            // Multiplying by raw input gives the acceleration its sign, so negative input
            // accelerates in the negative direction.
            horizontalAcceleration = horizontalAcceleration * input;
        }
        if (input != 0)
        {
            // The flag keeps more than one acceleration coroutine from running per axis.
            if (!isHorizontalAccelerating)
                StartCoroutine(AccelerateHorizontalVelocityToMax());
        }
        else
        {
            if (!isHorizontalDecelerating)
            {
                // Clearing the accelerating flag here allows a new acceleration as soon as input
                // returns.
                isHorizontalAccelerating = false;
                isHorizontalDecelerating = true;
                StartCoroutine(DecelerateHorizontalVelocityToZero());
            }
        }
    }
    private void VerticalMovement(float input)
    {
        verticalDeceleration = verticalVelocityMax / verticalDecelerationTime;
        verticalAcceleration = verticalVelocityMax / verticalAccelerationTime;
        if (input != 0)
        {
            verticalAcceleration = verticalAcceleration * input;
        }

        if (input != 0)
        {
            if (!isVerticalAccelerating)
            {
                StartCoroutine(AccelerateVerticalVelocityToMax());
            }
        }

        else
        {
            if (!isVerticalDecelerating)
            {
                isVerticalAccelerating = false;
                isVerticalDecelerating = true;
                StartCoroutine(DecelerateVerticalVelocityToZero());
            }
        }
    }

    private IEnumerator AccelerateVerticalVelocityToMax()
    {
        // The loop stops at full speed in the input's direction or when input drops, and clears its
        // flag so the next step can start it again.
        while ((Mathf.Abs(verticalVelocity) < verticalVelocityMax || verticalVelocity * verticalAcceleration < 0) && (Input.GetAxisRaw(verticalInputAxis) != 0))
        {
            //Determine how much to increment vertical velocity
            float velocity = verticalAcceleration * Time.fixedDeltaTime;
            //Increment the vertical velocity
            verticalVelocity += velocity;
            //Clamp vertical velocity to its max value
            verticalVelocity = Mathf.Clamp(verticalVelocity, -verticalVelocityMax, verticalVelocityMax);
            //Indicate that we are accelerating
            isVerticalAccelerating = true;
            //Wait till next frame
            yield return new WaitForFixedUpdate();
        }
        isVerticalAccelerating = false;
    }

    private IEnumerator DecelerateVerticalVelocityToZero()
    {
        // Deceleration stops as soon as input returns, leaving the current velocity for the
        // acceleration ramp.
        while (Mathf.Abs(verticalVelocity) > 0 && Input.GetAxisRaw(verticalInputAxis) == 0)
        {
            float velocity = verticalDeceleration * Time.fixedDeltaTime;
            if (verticalVelocity > 0)
            {
                verticalVelocity -= velocity;
                // Clamping at zero stops the slowdown from overshooting into the opposite
                // direction.
                verticalVelocity = Mathf.Clamp(verticalVelocity, 0f, verticalVelocityMax);
            }
            else
            {
                verticalVelocity += velocity;
                verticalVelocity = Mathf.Clamp(verticalVelocity, -verticalVelocityMax, 0f);
            }
            yield return new WaitForFixedUpdate();
        }
        isVerticalDecelerating = false;
    }

    private IEnumerator AccelerateHorizontalVelocityToMax()
    {
        while ((Mathf.Abs(horizontalVelocity) < horizontalVelocityMax || horizontalVelocity * horizontalAcceleration < 0) && (Input.GetAxisRaw(horizontalInputAxis) != 0))
        {
            //Determine how much to increment horizontal velocity
            float velocity = horizontalAcceleration * Time.fixedDeltaTime;
            //Increment the horizontal velocity
            horizontalVelocity += velocity;
            //Clamp horizontal velocity to its max value
            horizontalVelocity = Mathf.Clamp(horizontalVelocity, -horizontalVelocityMax, horizontalVelocityMax);
            //Indicate that we are accelerating
            isHorizontalAccelerating = true;
            //Wait till next frame
            yield return new WaitForFixedUpdate();
        }
        isHorizontalAccelerating = false;
    }

    private IEnumerator DecelerateHorizontalVelocityToZero()
    {
        while (Mathf.Abs(horizontalVelocity) > 0 && Input.GetAxisRaw(horizontalInputAxis) == 0)
        {
            //determine how much to decrease the horizontal velocity
            float velocity = horizontalDeceleration * Time.fixedDeltaTime;
            //update horizontalVelocity according to direction in which the player is moving
            if (horizontalVelocity > 0)
            {
                horizontalVelocity -= velocity;
                //velocity cannot be less than zero when velocity is greater than zero
                horizontalVelocity = Mathf.Clamp(horizontalVelocity, 0, horizontalVelocityMax);
            }
            else
            {
                horizontalVelocity += velocity;
                //velocity cannot be greater than zero when velocity is less than zero
                horizontalVelocity = Mathf.Clamp(horizontalVelocity, -horizontalVelocityMax, 0);
            }
            yield return new WaitForFixedUpdate();
        }
        isHorizontalDecelerating = false;
    }
}
