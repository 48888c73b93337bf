// Stands in for the ad service: no ads are shown here; each call writes its own name to the log.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void HideBanner()
    {
        Debug.Log("HideBanner");
    }

    public void OnGameFail()
    {
        Debug.Log("OnGameFail");
    }

    public void OnGameComplete()
    {
        Debug.Log("OnGameComplete");
    }

    public void OnMainMenuButton()
    {
        Debug.Log("OnMainMenuButton");
    }

    public void OnReplayButton()
    {
        Debug.Log("OnReplayButton");
    }

    public void OnGamePause()
    {
        Debug.Log("OnGamePause");
    }
}
