/*
 * Moves and turns the player from keyboard input by translating the transform in world X/Z
 * directly, not through the physics body. Update only latches Space presses. FixedUpdate consumes
 * that latch and works in this order: it applies a dash or sets the walk or run speed and the
 * animator parameters, snaps the facing to one of eight angles, then applies the normal move.
 * Because the dash is a single translation, it lands in the same step as that step's normal move.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float movementSpeed = 8f;
    Rigidbody2D rbody;
    Animator anim;
    public bool inControl;
    float movementSpeedTemp;
    /// <summary>
    /// The dash cooldown in seconds. dashCoolDownTemp counts down from this value.
    /// </summary>
    float dashCooldown = 0.7f;
    float dashCoolDownTemp = .7f;
    bool isDashCoolDown;
    public Animator animationController;
    public bool isDash;
    bool isDashPressed;
    
    // Use this for initialization
    void Start()
        {
        // This replaces any Animator assigned in the inspector with the one on this object.
        animationController = this.GetComponent<Animator>();
        movementSpeedTemp = movementSpeed;
        dashCoolDownTemp = dashCooldown;
        isDashCoolDown = false;
        }

    // Key presses are polled per frame, so the dash is kept for the next physics step
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            isDashPressed = true;
        }
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime is the fixed step. At 0.02 s, the 0.7 s cooldown
        // lasts 35 steps.
        if (isDashCoolDown)
        {
            dashCoolDownTemp -= Time.deltaTime;
        }
        if(dashCoolDownTemp <= 0)
        {
            dashCoolDownTemp = dashCooldown;
            isDashCoolDown = false;
        }
        if (isDashPressed)
        {
            isDashPressed = false;
            // A press made during the cooldown is consumed and dropped, not queued.
            if (!isDashCoolDown)
            {
                isDash = true;
                // A dash is one jump of 50 normal steps. With speed 8, axis 1 and a 0.02 step,
                // that is 8*50*1*0.02 = 8 units at once. The speed used is the one from the
                // previous step, so it is 16 if Shift was held.
                if (((Input.GetAxis("Horizontal") != 0) && (Input.GetAxis("Vertical") == 0))
                        || ((Input.GetAxis("Horizontal") == 0) && (Input.GetAxis("Vertical") != 0)))
                {
                    transform.Translate(movementSpeedTemp * 50 * Input.GetAxis("Horizontal") * Time.deltaTime, 0,
                        movementSpeedTemp * 50 * Input.GetAxis("Vertical") * Time.deltaTime, Space.World);
                }
                else if ((Input.GetAxis("Horizontal") != 0) && (Input.GetAxis("Vertical") != 0))
                {
                    // On a diagonal, each axis uses half speed, so a full-axis dash covers 4 units
                    // on each axis, about 5.7 units in total.
                    transform.Translate((movementSpeedTemp / 2) * 50 * Input.GetAxis("Horizontal") * Time.deltaTime, 0,
                            (movementSpeedTemp / 2) * 50 * Input.GetAxis("Vertical") * Time.deltaTime, Space.World);
                }
                isDashCoolDown = true;
                isDash = false;
            }
        }
        else if (Input.GetKey(KeyCode.LeftShift))
        {
            // Running doubles the base speed, for example 8 to 16, and sets Speed to 1 for the
            // animator.
            movementSpeedTemp = movementSpeed * 2;
            animationController.SetBool("IsMoving", true);
            animationController.SetFloat("Speed", 1);
        }
        else if ((Input.GetAxis("Horizontal") != 0) || (Input.GetAxis("Vertical") != 0))
        {
            movementSpeedTemp = movementSpeed;
            animationController.SetFloat("Speed", 0);
            animationController.SetBool("IsMoving", true);

        }
        else
        {
            animationController.SetBool("IsMoving", false);
        }
        
        // Diagonal key pairs are tested before single keys so that two held keys turn the player
        // 45 degrees. The yaw angles are W 0, D 90, S 180 and A -90. With no key held, the facing
        // is kept.
        if (((Input.GetKey(KeyCode.UpArrow)) || (Input.GetKey(KeyCode.W)))
            && ((Input.GetKey(KeyCode.RightArrow)) || (Input.GetKey(KeyCode.D))))
        {
            this.gameObject.transform.SetPositionAndRotation(this.transform.position, Quaternion.AngleAxis(45, Vector3.up));
        }
        else if (((Input.GetKey(KeyCode.UpArrow)) || (Input.GetKey(KeyCode.W)))
            && ((Input.GetKey(KeyCode.LeftArrow)) || (Input.GetKey(KeyCode.A))))
        {
            this.gameObject.transform.SetPositionAndRotation(this.transform.position, Quaternion.AngleAxis(-45, Vector3.up));
        }
        else if (((Input.GetKey(KeyCode.DownArrow)) || (Input.GetKey(KeyCode.S)))
            && ((Input.GetKey(KeyCode.RightArrow)) || (Input.GetKey(KeyCode.D))))
        {
            this.gameObject.transform.SetPositionAndRotation(this.transform.position, Quaternion.AngleAxis(135, Vector3.up));
        }
        else if (((Input.GetKey(KeyCode.DownArrow)) || (Input.GetKey(KeyCode.S)))
            && ((Input.GetKey(KeyCode.LeftArrow)) || (Input.GetKey(KeyCode.A))))
        {
            this.gameObject.transform.SetPositionAndRotation(this.transform.position, Quaternion.AngleAxis(-135, Vector3.up));
        }
        else if ((Input.GetKey(KeyCode.UpArrow)) || (Input.GetKey(KeyCode.W)))
        {
            this.gameObject.transform.SetPositionAndRotation(this.transform.position, Quaternion.AngleAxis(0, Vector3.up));
        }
        else if ((Input.GetKey(KeyCode.DownArrow)) || (Input.GetKey(KeyCode.S)))
        {
            this.gameObject.transform.SetPositionAndRotation(this.transform.position, Quaternion.AngleAxis(180, Vector3.up));
        }
        else if ((Input.GetKey(KeyCode.LeftArrow)) || (Input.GetKey(KeyCode.A)))
        {
            this.gameObject.transform.SetPositionAndRotation(this.transform.position, Quaternion.AngleAxis(-90, Vector3.up));
        }
        else if ((Input.GetKey(KeyCode.RightArrow)) || (Input.GetKey(KeyCode.D)))
        {
            this.gameObject.transform.SetPositionAndRotation(this.transform.position, Quaternion.AngleAxis(90, Vector3.up));
        }

        // Moving on one axis uses full speed, while moving on both halves the speed on each axis.
        // At speed 8 and full input, the diagonal speed is about 5.7 units per second rather than
        // 11.3.
        if ((Input.GetAxis("Horizontal") != 0) && (Input.GetAxis("Vertical") == 0)
            || (Input.GetAxis("Horizontal") == 0) && (Input.GetAxis("Vertical") != 0))
        {
            transform.Translate(movementSpeedTemp * Input.GetAxis("Horizontal") * Time.deltaTime, 0,
                movementSpeedTemp * Input.GetAxis("Vertical") * Time.deltaTime, Space.World);
        }
        else if ((Input.GetAxis("Horizontal") != 0) && (Input.GetAxis("Vertical") != 0))
        {
            transform.Translate((movementSpeedTemp / 2) * Input.GetAxis("Horizontal") * Time.deltaTime, 0,
                    (movementSpeedTemp / 2) * Input.GetAxis("Vertical") * Time.deltaTime, Space.World);
        }
    }
}
