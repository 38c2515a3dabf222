using UnityEngine;
using UnityEngine.Advertisements;

using UnityEngine.Monetization;

public class UnityAdsScript : MonoBehaviour
{

    bool testMode = false;
    string gameId = "YOUR_GAME_ID";

    // Start is called before the first frame update
    void Start()
    {
        Monetization.Initialize(gameId, testMode);
    }
}
