/*
 * Runs the title menu. At Start it picks the plane-crash, soundtrack and game-over sources from
 * the Camera object's AudioSources by clip name. Its public methods play those sounds, advance the
 * menu Animator, show the Play, Volume and Quit objects, and turn the Animator on or off.
 * FiammellaLogic reads the public source fields directly to switch the audio at game over.
 */
using UnityEngine;

public class MenuHandler : MonoBehaviour
{
    public GameObject Camera;

    public Animator Menu;

    public GameObject Play;
    public GameObject Volume;
    public GameObject Quit;

    private AudioSource[] audioSources;

    public AudioSource planeCrashing;

    public AudioSource soundtrack;

    public AudioSource gameOver;




    // Start is called before the first frame update
    void Start()
    {
        audioSources = Camera.GetComponents<AudioSource>();

        foreach (var audioSource in audioSources)
        {
            // Matching is by exact clip name, and the last match wins. A source with another clip
            // name is ignored, and every source needs a clip, since its name is read.
            if (audioSource.clip.name == "PlaneCrash")
            {
                planeCrashing = audioSource;
            }
            else if (audioSource.clip.name == "home runners_soundtrack COMPLETA")
            {
                soundtrack = audioSource;
            }
            else if (audioSource.clip.name == "home runners_gameover")
            {
                gameOver = audioSource;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayPlane() {
        planeCrashing.Play();
     

    }
    public void NextAnim() {  
        // Setting EndTitle moves the Menu animator on from the title.
        Menu.SetBool("EndTitle",true);
    }

    public void PlayMusic () {
        soundtrack.Play();
    }

    public void ActivateButtons()
    {
        Play.SetActive(true);
        Volume.SetActive(true);
        Quit.SetActive(true);
    }

    public void DisableAnim()
    {
        // Disabling the Animator freezes the menu on its current pose until EnableAnim.
        Menu.enabled = false;
    }

    public void GameOverPlay()
    {
        gameOver.Play();
    }
    public void EnableAnim()
    {
        Menu.enabled = true;
    }
}
