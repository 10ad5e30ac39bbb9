using UnityEngine;

/// <summary>
/// Picks the plane-crash and soundtrack sources out of the AudioSource components on the Camera
/// object.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public GameObject Camera;

    private AudioSource[] audioClips;

    private AudioSource planeCrashing;

    private AudioSource soundtrack;

    public Animator GameOver;
    // Start is called before the first frame update
    void Start()
    {

        audioClips = Camera.GetComponents<AudioSource>();

        foreach (var audioClip in audioClips)
        {
            // Matches on the exact clip name. A source whose clip is renamed leaves its field
            // unassigned.
            if (audioClip.clip.name == "PlaneCrash")
            {
                planeCrashing = audioClip;
            }
            else if (audioClip.clip.name == "home runners_soundtrack COMPLETA")
            {
                soundtrack = audioClip;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void PlayGameOverTheme() {
        
    }
    public void PlayPlane() {
        planeCrashing.Play();
    }
    public void PlayMusic() {
        soundtrack.Play();
    }
}
