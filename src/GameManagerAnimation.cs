using UnityEngine;

/// <summary>
/// The Strength parameter sets direction: 1 plays, -1 rewinds and 0 pauses.
/// </summary>
public class GameManagerAnimation : MonoBehaviour
{
    public Animator GameOver;

    // Start is called before the first frame update
    void Start()
    {
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Play()
    {
        GameOver.SetFloat("Strength", 1.0f);
    }
    public void Rewind()
    {
        GameOver.SetFloat("Strength", -1.0f);
    }
    public void Pause()
    {
        GameOver.SetFloat("Strength", 0.0f);
    }

    public void PlayGameOver()
    {

    }
}
