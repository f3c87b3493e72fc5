/*
 * Shows a loading screen: Start resets timeScale, sets the interstitial flag and makes the ad
 * calls, then after 7 seconds of scaled time loads build scene 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1f;
        ADManager.showInterstitial = true;
        ADManager.ShowNativeBanner_Large(7) ;
        ADManager.ShowNativeBanner_Medium(6) ;
        ADManager.ShowBanner(1) ;
        ADManager.ShowNativeBanner_Small(3) ;
        StartCoroutine(Wait());

    }

  
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(7f);
        SceneManager.LoadScene(1);
    }
}
