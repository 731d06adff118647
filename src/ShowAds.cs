/*
 * Asks the shared AdsControl instance to show ads when GameOverShowAds runs.
 */
using UnityEngine;

public class ShowAds : MonoBehaviour
{
    void GameOverShowAds()
    {
        AdsControl.Instance.showAds();
    }

    public void ShowRewardVideo()
    {
        
    }
}
