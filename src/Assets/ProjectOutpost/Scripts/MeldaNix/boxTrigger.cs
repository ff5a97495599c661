/*
 * Handles the player's zone triggers. Hot and Cold zones deal periodic damage through PlayerState,
 * and Vents shelter the player from cold. Pits hurt the player and send them back to a remembered
 * position. Text zones show hint objects while the player is inside them. The trigger callbacks
 * only set flags and change the sun light, while Update runs the damage timer and refreshes the
 * respawn point.
 */
using UnityEngine;
using UnityEngine.UI;

public class boxTrigger : MonoBehaviour
{
    /// <summary>
    /// Seconds until the respawn point may next be refreshed.
    /// </summary>
    float locationTime = 5;
    /// <summary>
    /// Seconds between damage ticks. At 10 damage per tick, full health lasts about 30 s in a zone.
    /// </summary>
    public const float timeDamage = 3;
    float timeDamageTemp;
    bool isHot;
    bool isCold;
    bool damage;
    bool inVent;
    Vector3 location;
    public GameObject text1;
    public GameObject text2;
    public GameObject text3;
    public Light sun;
    // Start is called before the first frame update
    void Start()
    {
        timeDamageTemp = timeDamage;
        location = this.gameObject.transform.position;

    }

    private void OnTriggerEnter(Collider other)
    {
        damage = true;
        print("OnTriggerEnter: " + other);
        // Entering a vent ends the cold damage state at once.
        if (other.tag == "Vent")
        {
            inVent = true;
            GetComponent<PlayerState>().leaveCold();
        }
        if (other.tag == "Pit")
        {
            GetComponent<PlayerState>().pit();
            // Sends the player back to the last position Update recorded.
            this.gameObject.transform.position = location;
        }
    }

    private void OnTriggerStay(Collider col)
    {
        if (col.tag == "Hot")
        {
            sun.intensity = 2.5f;
            Debug.Log("im in hot");
            // Heat only hurts while HotRaycast has line of sight. Otherwise leaveHeat runs on
            // every stay frame.
            if (HotRaycast.isInHot)
            {
                isHot = true;
                damage = true;
            }
            else
            {
                GetComponent<PlayerState>().leaveHeat();
                isHot = false;
                damage = false;
            }
        }
        if (col.tag == "Cold")
        {
            sun.intensity = .5f;
            sun.color = Color.blue;
            // Standing in a vent cancels the cold damage even while still inside the Cold zone.
            if (!inVent)
            {
                damage = true;
                isCold = true;
            }
            else
            {
                damage = false;
                isCold = false;
            }
        }
        if (col.tag == "Text1")
        {
            text1.SetActive(true);
        }
        if (col.tag == "Text2")
        {
            text2.SetActive(true);
        }
        if (col.tag == "Text3")
        {
            text3.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Cold")
        {
            sun.intensity = 1f;
            sun.color = Color.white;
            GetComponent<PlayerState>().leaveCold();
            isCold = false;
            damage = false;
        }
        if (other.tag == "Vent")
        {
            inVent = false;
        }
        if (other.tag == "Hot")
        {
            sun.intensity = 1f;
            GetComponent<PlayerState>().leaveHeat();
            isHot = false;
            damage = false;
        }
        if (other.tag == "Text1")
        {
            text1.SetActive(false);
        }
        if (other.tag == "Text2")
        {
            text2.SetActive(false);
        }
        if (other.tag == "Text3")
        {
            text3.SetActive(false);
        }
    }

    void Update()
    {
        locationTime -= Time.deltaTime;
        // The position is recorded at most every 5 s. It is recorded only while y is at least -0.5
        // and the player is not dashing, so a Pit respawn lands on a recent position that passed
        // this check.
        if (this.gameObject.transform.position.y >= -.5 && GetComponent<PlayerMovement>().isDash == false && locationTime < 0)
        {
            location = this.gameObject.transform.position;
            locationTime = 5;
        }
        if (isHot)
        {
            // The timer only counts down in a zone and is not reset on exit. Re-entering can
            // therefore cause a tick sooner than 3 s.
            timeDamageTemp -= Time.deltaTime;
            if (damage)
            {
                if (timeDamageTemp <= 0)
                {
                    GetComponent<PlayerState>().invokeHeat();
                    timeDamageTemp = timeDamage;
                }
            }
        }
        else if (isCold)
        {
            timeDamageTemp -= Time.deltaTime;
            if (damage)
            {
                if (timeDamageTemp <= 0 && !inVent)
                {
                    GetComponent<PlayerState>().invokeCold();
                    timeDamageTemp = timeDamage;
                }
            }
        }
    }
}
