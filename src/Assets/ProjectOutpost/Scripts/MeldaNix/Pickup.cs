/*
 * Lets the player carry one artifact at a time and deliver it to the generator. Picking one up
 * hides the world object and shows the held copy. Delivering swaps the held copy for the copy
 * mounted on the generator and counts it. Once three are delivered, PlayerState.win is called. The
 * first delivery also sets putArtifact, which makes Update unmute menuMusic for soundTimer
 * seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Pickup : MonoBehaviour
{
    public GameObject StartArtifactHeld;
    public GameObject HotArtifactHeld;
    public GameObject ColdArtifactHeld;
    public GameObject StartArtifactGenerator;
    public GameObject HotArtifactGenerator;
    public GameObject ColdArtifactGenerator;
    public bool hasStartArtifact;
    public bool hasHotArtifact;
    public bool hasColdArtifact;
    public bool putArtifact;
    public GameObject menuMusic;
    /// <summary>
    /// Goes up by one per delivery; three deliveries are needed to win.
    /// </summary>
    public int artifactCounter;
    /// <summary>
    /// Seconds of music after the first delivery. It is never reset, so later deliveries do not
    /// unmute the music again.
    /// </summary>
    public float soundTimer = 15;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(putArtifact)
        {
            menuMusic.GetComponent<AudioSource>().mute = false;
            soundTimer -= Time.deltaTime;
            if(soundTimer < 0)
            {
                // Once the timer is below zero, each frame unmutes and then mutes again, so the
                // music stays muted.
                menuMusic.GetComponent<AudioSource>().mute = true;
            }
        }
        
    }
    void OnTriggerEnter(Collider col)
    {
        // Carrying any other kind of artifact blocks this pickup, which keeps at most one held.
        if (col.tag == "StartArtifact" && !hasColdArtifact && !hasHotArtifact)
        {
            col.gameObject.SetActive(false);
            StartArtifactHeld.SetActive(true);
            hasStartArtifact = true;
            
        }
        if (col.tag == "HotArtifact" && !hasStartArtifact && !hasColdArtifact)
        {
            col.gameObject.SetActive(false);
            HotArtifactHeld.SetActive(true);
            hasHotArtifact = true;
        }
        if (col.tag == "ColdArtifact" && !hasStartArtifact && !hasHotArtifact)
        {
            col.gameObject.SetActive(false);
            ColdArtifactHeld.SetActive(true);
            hasColdArtifact = true;
        }

        if (col.tag == "Generator")
        {
            // At most one of these flags is set at a time, so the else-if chain delivers exactly
            // the artifact being carried.
            if (hasStartArtifact)
            {
                putArtifact = true;
                StartArtifactHeld.SetActive(false);
                StartArtifactGenerator.SetActive(true);
                hasStartArtifact = false;
                artifactCounter++;
            }
            else if (hasHotArtifact)
            {
                putArtifact = true;
                HotArtifactHeld.SetActive(false);
                HotArtifactGenerator.SetActive(true);
                hasHotArtifact = false;
                artifactCounter++;
            }
            else if (hasColdArtifact)
            {
                putArtifact = true;
                ColdArtifactHeld.SetActive(false);
                ColdArtifactGenerator.SetActive(true);
                hasColdArtifact = false;
                artifactCounter++;
            }
        }
        // The check runs on every trigger entry, so win is called again on any later entry once
        // the count exceeds 2.
        if (artifactCounter > 2)
        {
            GetComponent<PlayerState>().win();
        }
    }
}
