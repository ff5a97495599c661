/*
 * Tells boxTrigger whether the character is exposed: each frame this object slides along x to line
 * up with the character, then casts a ray at it and publishes the result in the static isInHot.
 */
using UnityEngine;
using UnityEngine.UI;

public class HotRaycast : MonoBehaviour
{
    public GameObject character;
    float maxRange = 1000f;
    public static bool isInHot;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.SetPositionAndRotation(new Vector3(character.transform.position.x, transform.position.y, transform.position.z),Quaternion.AngleAxis(0, Vector3.up));

        RaycastHit hit;

        // The ray hits only layer 0 (mask 1) and ignores triggers. If it misses, or the character
        // is beyond maxRange, isInHot keeps its last value.
        if ((Vector3.Distance(gameObject.transform.position, character.transform.position) < maxRange) && Physics.Raycast(gameObject.transform.position, character.transform.position - gameObject.transform.position, out hit, maxRange, 1, QueryTriggerInteraction.Ignore))
        {
            if (hit.transform == character.transform)
            {
                isInHot = true;
            }
            else
            {
                isInHot = false;
            }
        }
    }
}
