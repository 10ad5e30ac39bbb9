/*
 * Drains a Health value every frame and shrinks the object's scale in step with it. The sprite
 * flashes when health is low, and the Animator switches to death at the minimum. Pressing Space
 * leaves a trail object, which costs a little health, and at most three trail objects are kept.
 * ResetHealth and ResetAll restore health (the latter also restores position and the revive
 * state). ActiveGameOver swaps the audio through the MenuHandler, and StartGameOver asks the
 * GameController for its game-over after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using UnityEngine;
using UnityEngine.UI;

public class FiammellaLogic : MonoBehaviour
{
    [Range(100f, 200f)]
    public float Health = 100.0f;

    public float HealthMax = 100.0f;

    public float HealthMin = 0.0f;

    public float ScaleMin = 0.3f;
    public float ScaleMax;

    public GameObject Trail;

    private List<GameObject> spawnedTrail;

    [Range(0f, 100f)]
    public float DecreaseSpeed = 10f;

    public float HealthLoss = 0.05f;

    private GameObject trail;

    bool primo = true;

    public Animator DeathFiammellaAnimator;

    private Vector3 startPos;

    public Animator GameOver;

    public MenuHandler mh;

    // Start is called before the first frame update
    void Start()
    {
        // The public field is overwritten with this object's own Animator, and Health is forced to
        // HealthMax, whatever the inspector held.
        DeathFiammellaAnimator = gameObject.GetComponent<Animator>();
        Health = HealthMax;
        // Full health therefore maps to the x scale the object had when placed.
        ScaleMax = transform.localScale.x;
        spawnedTrail = new List<GameObject>();
        startPos = transform.position;
        Debug.Log("start " + startPos);

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Space))
        {
            LeaveTrail();
        }
        HandleHealth();

        // isBlipping is set by HandleHealth. The tint flips every 15 Update frames, so the rate
        // follows the frame rate: at 60 fps each colour lasts 0.25 s.
        if (isBlipping)
        {
            if (toggleColor)
            {
                GetComponent<SpriteRenderer>().color = new Color(1f, 0.6f, 1f);
            }
            else
            {
                GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
            }
            blipTime--;
            if (blipTime <= 0)
            {
                blipTime = 15;
                toggleColor = !toggleColor;
            }
        }
    }

    public IEnumerator StartGameOver ()
    {
        

        yield return new WaitForSeconds(3);

        GameController.Controller.GameOver();
    }

    public void LeaveTrail()
    {
        trail = Instantiate(Trail, Trail.transform.position, Trail.transform.rotation);
        trail.transform.position = transform.position;

        spawnedTrail.Add(trail);

        // When a fourth trail is added, the oldest is destroyed and removed, so the list stays at
        // three, oldest first.
        if(spawnedTrail.Count > 3)
        {
            Destroy(spawnedTrail[0]);
            spawnedTrail.RemoveAt(0);
        }
        // Each trail costs HealthLoss (0.05 by default) on top of the time drain.
        Health -= HealthLoss;

    }
    public void HandleHealth()
    {
        if(Health > HealthMin)
        {
            // With DecreaseSpeed 10, health drains from 100 to 0 in about 10 seconds.
            Health -= Time.deltaTime * DecreaseSpeed;
            // This is a linear map from Health to scale. With max 100, min 0, ScaleMin 0.3 and
            // ScaleMax 1, a Health of 50 gives (−50)(−0.7)/(−100)+1 = 0.65.
            float ratio = (Health - HealthMax) * (ScaleMin - ScaleMax) / (HealthMin - HealthMax) + ScaleMax;
            transform.localScale = new Vector3(ratio, ratio, ratio);
            // Blipping happens only below 10% of HealthMax, for example under 10 when the maximum
            // is 100.
            if(Health < HealthMax * 0.1f && Health > 0)
            {
                isBlipping = true;
            }
            else
            {
                isBlipping = false;
                GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
            }
        }
        else
        {
            // Once Health reaches HealthMin it stops changing, and this branch re-sets the death
            // flags every frame until a reset.
            DeathFiammellaAnimator.enabled = true;

            DeathFiammellaAnimator.SetBool("revive", false);
            DeathFiammellaAnimator.SetBool("death", true);
        }

    }

    public void ActiveGameOver()
    {
        Debug.Log("GameOver");
        GameOver.gameObject.SetActive(true);
        

        // Needs MenuHandler.Start to have filled mh's audio fields. The particle system stopped is
        // the first one found under this object's parent.
        GameOver.SetFloat("Strength", 1.0f);
        Debug.Log(mh.soundtrack.clip.name);
        Debug.Log(mh.gameOver.clip.name);
        mh.soundtrack.Stop();
        mh.gameOver.Play();
        mh.planeCrashing.Stop();
        transform.parent.GetComponentInChildren<ParticleSystem>().Stop();
    }

    public void ResetHealth()
    {
        // Only health is restored; position and animator state stay as they are.
        Health = HealthMax;
    }

    public void ResetAll()
    {
        Debug.Log("Reset fiammella " + transform.position);
        Health = HealthMax;
        // The object returns to where it was at Start, and revive is set so the Animator can leave
        // the death state.
        transform.position = startPos;
        GetComponent<Animator>().enabled = true;

        GetComponent<Animator>().SetBool("revive", true);
        GetComponent<Animator>().SetBool("death", false);
        GetComponent<SpriteRenderer>().enabled = true;
    }


    bool isBlipping = false;

    bool toggleColor = true;

    int blipTime = 15;

    public bool canDecreaseHealth = false;
}
