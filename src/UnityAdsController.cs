/*
 * Persists across scene loads, initializes Unity Ads with the Android game ID at start, and shows
 * the defaultZone ad each time scene index 2 finishes loading, if that ad is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsController : MonoBehaviour
{
    public string UnityAdsAndoidGameID;
    public string UnityAdsIOSGameID;
    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        Advertisement.Initialize(UnityAdsAndoidGameID, false);
    }

    void OnLevelWasLoaded(int level)
    {
        if (level == 2)
        {
            if (Advertisement.isReady("defaultZone"))
            {
                Advertisement.Show("defaultZone", null);
            }
        }
    }
}
