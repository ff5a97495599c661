using UnityEngine;

public class damageAudio : MonoBehaviour
{
    AudioSource audio;
    // Start is called before the first frame update
    void Start()
    {
        audio = GetComponent<AudioSource>();
    }
    /// <summary>
    /// Needs an AudioSource on this object, and Start must have run first.
    /// </summary>
    public void playAudio()
    {
        audio.Play();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
