/*
 * Fills the splash bar by 0.1 every 0.3 s, then loads the next scene in build order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SplashLoading : MonoBehaviour
{
    public Image bar;
    [SerializeField]
    private float loadingtime = 5f;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(loadingBarAnim());
    }
    IEnumerator loadingBarAnim()
    {
        // Each pass starts a fresh coroutine; from an empty bar it takes about ten passes, roughly
        // 3 s, to reach full.
        bar.fillAmount += 0.1f;
        yield return new WaitForSeconds(0.3f);
        if(bar.fillAmount>=1)
        {
            load();
        }
        else
        {
            StartCoroutine(loadingBarAnim());
        }

    }
    void load()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    
}
