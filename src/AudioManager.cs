/*
 * Finds the AudioSource components on the assigned Camera object at Start and keeps the two whose
 * clip names match, so that PlayPlane and PlayMusic can start them later.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public GameObject Camera;

    private AudioSource[] audioSources;

    private AudioSource planeCrashing;

    private AudioSource soundtrack;

    public Animator GameOver;
    // Start is called before the first frame update
    void Start()
    {

        audioSources = Camera.GetComponents<AudioSource>();

        foreach (var audioSource in audioSources)
        {
            // Each source must have a clip assigned, because its name is read directly here; if
            // two sources match the same name, the last one found is kept.
            if (audioSource.clip.name == "PlaneCrash")
            {
                planeCrashing = audioSource;
            }
            else if (audioSource.clip.name == "home runners_soundtrack COMPLETA")
            {
                soundtrack = audioSource;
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
        // Needs Start to have found a source whose clip is named PlaneCrash.
        planeCrashing.Play();
    }
    public void PlayMusic() {
        soundtrack.Play();
    }
}
