using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target;
    private Camera mycam;
    public float m_speed = 0.15f;
    // Start is called before the first frame update
    void Start()
    {
        mycam = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        if (target)
        {
            // The offset is added after the lerp, so the camera settles at target +
            // (0,2,-1)/m_speed: (0,13.3,-6.7) at 0.15.
            transform.position = Vector3.Lerp(transform.position, target.position, m_speed) + new Vector3(0,2,-1);
        }
    }
}
