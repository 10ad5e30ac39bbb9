using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HUDTimer : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(HUDPulse());
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Hides this object 10 seconds after Start. Deactivating the object also ends the coroutine.
    /// </summary>
    public IEnumerator HUDPulse() {

        yield return new WaitForSeconds(10);

        gameObject.SetActive(false);
    }
}
