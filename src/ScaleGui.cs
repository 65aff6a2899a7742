/*
 * Pulses this object's scale in a loop from Start. scaleIn adds 0.02 per axis fifteen times at
 * 0.03 s steps, growing the object by 0.3; scaleOut then shrinks it by the same amount, and each
 * starts the other. The Play pair does the same with 0.005 steps, a change of 0.075, and
 * waitPlayAnim starts it after 3 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScaleGui : MonoBehaviour
{
    public Image imageToTween;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(scaleIn());
    }
    IEnumerator scaleIn() {
        // One half-cycle lasts at least 15 × 0.03 = 0.45 s.
        for (int i = 0; i < 15; i++)
        {
            transform.localScale += new Vector3(0.02f, 0.02f, 0.02f);
            yield return new WaitForSeconds(0.03f);
        }
        StopCoroutine(scaleIn());
        StartCoroutine(scaleOut());
    }
    IEnumerator scaleOut() {
        for (int i=0;i<15;i++)
        {
            transform.localScale -= new Vector3(0.02f, 0.02f, 0.02f);
            yield return new WaitForSeconds(0.03f);
        }
        StopCoroutine(scaleOut());
        StartCoroutine(scaleIn());
    }
    IEnumerator waitPlayAnim() {
        yield return new WaitForSeconds(3f);
        StartCoroutine(scaleInPlay());
    }
    IEnumerator scaleInPlay() {
        for(int i=0;i<15;i++)
        {
            transform.localScale += new Vector3(0.005f, 0.005f, 0.005f);
            yield return new WaitForSeconds(0.03f);
        }
        StopCoroutine(scaleInPlay());
        StartCoroutine(scaleOutPlay());
    }
    IEnumerator scaleOutPlay() {
        for(int i=0;i<15;i++)
        {
            transform.localScale -= new Vector3(0.005f, 0.005f, 0.005f);
            yield return new WaitForSeconds(0.03f);
        }
        Debug.Log("inside");

        StopCoroutine(scaleOutPlay());
        StartCoroutine(scaleInPlay());

    }
}
