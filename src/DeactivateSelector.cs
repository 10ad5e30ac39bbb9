using UnityEngine;

public class DeactivateSelector : MonoBehaviour
{

    public GameObject selector;
    // Start is called before the first frame update
    void Start()
    {
        // The selector is hidden at start, so anything showing it must run later.
        selector.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
