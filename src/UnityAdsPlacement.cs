/*
 * Shows a rewarded video placement on a timer: Update adds up frame time and calls ShowAd once
 * after 30 seconds, then again whenever counter passes 900. ShowAd starts a coroutine that waits
 * frame by frame until the placement is ready, then shows it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Monetization;

public class UnityAdsPlacement : MonoBehaviour
{
    float counter;
    int prev;
    bool cond = true;
    private string placementId = "rewardedVideo";

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        counter = counter + Time.deltaTime;
        if (counter > 30f && cond)
        {
            cond = false;
            ShowAd();
            Debug.Log("Shaw Ad 30 sec"+counter);
        }
        // After the first ad, counter drops back to 31 each time it passes 900, so later ads come
        // about every 869 seconds, and cond keeps the 30-second branch from firing again.
        if (counter > 900) { ShowAd(); counter = 31; }
        if(prev != (int)counter) { print("time sec="+ (int)counter); prev = (int)counter; }
    }

    public void ShowAd()
    {
        Debug.Log("StartCoroutine");
        StartCoroutine(WaitForAd());
    }



 
    IEnumerator WaitForAd()
    {
        while (!Monetization.IsReady(placementId))
        {
            yield return null;
        }

        ShowAdPlacementContent ad = Monetization.GetPlacementContent(placementId) as ShowAdPlacementContent;

        if (ad != null)
        {
            Debug.Log("Ad not null");
            cond = false;
            ad.Show(AdFinished);
        }
        else
        {
            Debug.Log("ad=null");
            yield return null;
            ShowAd();
        }
        
    }

    void AdFinished(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Finished");
        }

    }
    public void goToGAame()
    {
        SceneManager.LoadScene("Main_menu");
    }
}
