using UnityEngine;

/// <summary>
/// Shakes the camera by a small random offset around where it stands, each frame while enabled.
/// GameController disables it at start and enables it at the third burnt tree.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public float Magnitude = 0.2f;

    private Vector3 shakeOffset;

    // Update is called once per frame
    void Update()
    {
        // The last offset is taken back first, so the shake never drifts.
        Vector3 origin = transform.position - shakeOffset;
        shakeOffset = new Vector3(Random.Range(-Magnitude, Magnitude), Random.Range(-Magnitude, Magnitude), 0);
        transform.position = origin + shakeOffset;
    }
}
