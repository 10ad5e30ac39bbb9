/*
 * Holds scene-wide state behind the static Controller reference, which is set in Start. It counts
 * burnt checkpoints and opens the gates in sequence, and it resets the flame on Return once reset
 * is enabled. It also quits on Escape and forwards game-over to the GameManagerAnimation.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public GameManagerAnimation GameOverAnimation;

    public static GameController Controller;

    public FiammellaLogic fiammella;

    public GameObject gate1;
    public GameObject gate2;
    public GameObject gate3;

    public GameObject canvasGameOver;

    private CameraShake camShake;

    
    private int ReachedCheckPoints;

    public bool isResetEnabled = false;

    // Start is called before the first frame update
    void Start()
    {
        // The reference exists only after this Start runs, so callers must not use it before then.
        Controller = this;

        ReachedCheckPoints = 0;
        camShake = Camera.main.GetComponent<CameraShake>();
        // The main camera's CameraShake stays off until the third checkpoint.
        camShake.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Return) && isResetEnabled)
        {
            Debug.Log("Reset");
            ResetGame();
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void GameOver()
    {
        GameOverAnimation.Play();
    }

    public void EnableReset()
    {
        isResetEnabled = true;
    }

    public void BurntCheckPoint()
    {
        ReachedCheckPoints++;

        // The first burn leaves only gate2 active, and the second leaves only gate3. The third
        // closes none and starts the shake. A fourth or later burn falls to default, which
        // reactivates gate1 while the count keeps rising.
        switch(ReachedCheckPoints)
        {
            case 1:
                gate1.SetActive(false);
                gate2.SetActive(true);
                gate3.SetActive(false);
                break;
            case 2:
                gate1.SetActive(false);
                gate2.SetActive(false);
                gate3.SetActive(true);
                break;
            case 3:
                gate1.SetActive(false);
                gate2.SetActive(false);
                gate3.SetActive(false);
                camShake.enabled = true;
                break;
            default:
                gate1.SetActive(true);
                gate2.SetActive(false);
                gate3.SetActive(false);
                break;
        }
    }

    public void QuitApplication()
    {
        Application.Quit();
    }

    internal void ResetGame()
    {
        // The checkpoint count, the gates and the camera shake are left as they are.
        fiammella.ResetAll();
        canvasGameOver.SetActive(false);
    }
}
