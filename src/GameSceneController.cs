/*
 * Runs the gameplay scene's end-of-level flow and its in-game buttons. Start registers the
 * controller with the GameController singleton. Other code then raises isLevelFailed or
 * isLevelComplete, and Update turns each raised flag into one run of the fail or complete
 * coroutine. That coroutine shows its dialog, plays music, fills texts from the LevelManager's
 * mission data, saves gold, score and unlock progress to PlayerPrefs, notifies AdsManager and
 * finally freezes time. ButtonPress restores timeScale before every scene load, and its objective
 * dialog button hands the view from the objective camera to the weapon camera and the selected
 * level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameSceneController : MonoBehaviour
{

    public GameObject LevelFailedDia, levelComplete;
    /// <summary>
    /// Raised by other scripts, such as LevelContol's countdown and inoscentKill. Update clears
    /// each flag in the frame it handles it, so raising a flag once starts its coroutine once.
    /// </summary>
    public bool isLevelFailed, isLevelComplete;
    public float totalGold;
    public float totalScore;
    public Text goldText, scoreText, headShotText;
    private float CurrnetEarnGold, CurrnetEarnScore;
    public GameObject PauseDia;
    /// <summary>
    /// Static, so it keeps its value after the Next button loads the MainMenu scene.
    /// </summary>
    public static bool nextLevelCheck;
    public GameObject ObjectiveDia, UIHud;
    public GameObject levelLoadFadeObj;
    public GameObject levelObjects;
    public Text levelfainedHintDetail, pauseHintDetail;
    public AutoTyping autoTyping;
    public AudioSource GameplayMusic;
    public AudioSource gamePlaySounds;
    public AudioClip buttonPressSound, typingSound, levelCompleteMusic, LevelFailedMusic;
    int ramdonCheck;
    /// <summary>
    /// Hold the saved "once" and "once1" PlayerPrefs flags, which limit each mission-unlock
    /// increment to the first time its branch is reached.
    /// </summary>
    int once;
    int once1;
    int score;

    public Slider fovSlider;

    public Text SliderText;

    private static Dictionary<string, int> gb;

    void Start()
    {
        Singleton<GameController>.Instance.GS_Controller = this;

        if (SoundControl.isMusicOn())
        {
            GameplayMusic.Play();
        }
        else
        {
            GameplayMusic.Stop();
        }
        if(AdsManager.Instance)
        {
            AdsManager.Instance.HideBanner();
        }
    }

    void Update()
    {
        // On most frames neither flag is set, and the method stops after these two checks.
        if (!isLevelFailed && !isLevelComplete)
        {
            return;
        }

        if (isLevelFailed)
        {
            LevelFailed(0);
            // Cleared at once so the next frame doesn't start a second fail coroutine.
            isLevelFailed = false;
        }

        if (isLevelComplete)
        {
            StartCoroutine(LevelCompleted());
            isLevelComplete = false;
        }
    }

    #region LevelFailed

    public void LevelFailed(float sec)
    {
        StartCoroutine(LevelFailedIE(sec));
    }

    IEnumerator LevelFailedIE(float sec)
    {
        yield return new WaitForSeconds(sec);
        LevelFailedDia.SetActive(true);

        if (SoundControl.isMusicOn())
        {
            GameplayMusic.PlayOneShot(LevelFailedMusic);
        }

        // The loops only find the entry whose indices equal the static selectedMission and
        // SelectedLevel. With no match, the hint text keeps its previous value.
        for (int a = 0; a < Singleton<GameController>.Instance.L_Manager.mission.Length; a++)
        {
            if (a == LevelManager.selectedMission)
            {
                for (int b= 0; b < Singleton<GameController>.Instance.L_Manager.mission[a].Level.Length; b++)
                {
                    if (b == LevelManager.SelectedLevel)
                    {
                        // isInnoscent is a static flag that this code resets after showing its
                        // message, so the next failure shows the normal level hint again.
                        if(RoumerWalk.isInnoscent)
                        {
                            levelfainedHintDetail.text = "Oh thats innocent...! Don't shot Innocent, Kill the Terrorists";
                            RoumerWalk.isInnoscent = false;
                        }
                        else
                        {
                            levelfainedHintDetail.text = Singleton<GameController>.Instance.L_Manager.mission[a].levelHintText[b];
                        }
                    }
                }
            }
        }

        

        yield return new WaitForSeconds(1.5f);

        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnGameFail();
        }

        // WaitForSeconds counts scaled time, so timeScale is set to 0 only after the last wait;
        // freezing earlier would stall the waits still pending.
        Time.timeScale = 0;

    }

    #endregion

    #region levelComplete
    IEnumerator LevelCompleted()
    {
        yield return new WaitForSeconds(3);
        levelComplete.SetActive(true);


        if (SoundControl.isMusicOn())
        {
            GameplayMusic.PlayOneShot(levelCompleteMusic);
            // PlayOneShot layers the completion clip over the restarted background track.
            GameplayMusic.Play();
        }

        yield return new WaitForSeconds(0.2f);
       

        goldText.text = Singleton<GameController>.Instance.levelControl.levelGold.ToString();
        scoreText.text = Singleton<GameController>.Instance.levelControl.levelScore.ToString();
        
        // Totals add up across levels: a saved TotalGold of 200 plus a levelGold of 50 stores 250.
        // GetFloat returns 0 for a key that was never saved.
        totalGold = PlayerPrefs.GetFloat("TotalGold") + Singleton<GameController>.Instance.levelControl.levelGold;
        PlayerPrefs.SetFloat("TotalGold", totalGold);


        totalScore = PlayerPrefs.GetFloat("TotalScore") + Singleton<GameController>.Instance.levelControl.levelScore;
        PlayerPrefs.SetFloat("TotalScore", totalScore);

        // Progress only moves when the selected mission is the current one (missionUnlock) and the
        // cleared level equals its saved unlock index, which means it is the newest open level.
        // Replaying an older level, or the last level of a finished mission, unlocks nothing.
        if (LevelManager.selectedMission == MainMenu_Controller.missionUnlock && LevelManager.SelectedLevel == PlayerPrefs.GetInt("ObjectiveUnlock[" + LevelManager.selectedMission + "]"))
        {
           
            

            // Counters are capped by this chain at 9 for mission 0, 9 for mission 1 and 5 for
            // mission 2. While objectiveUnlock[0] is below 9, clearing the newest level only opens
            // the next level of mission 0.
            if (MainMenu_Controller.objectiveUnlock[0] < 9)
            {
               
                MainMenu_Controller.objectiveUnlock[0]++;
                PlayerPrefs.SetInt("ObjectiveUnlock[0]", MainMenu_Controller.objectiveUnlock[0]);
            }
            else if (MainMenu_Controller.objectiveUnlock[0] == 9)
            {
               
                // Once objectiveUnlock[0] has reached 9, later clears arrive here. The
                // missionUnlock test sends the increment to the open mission: with missionUnlock
                // 1, clearing the newest mission-1 level moves objectiveUnlock[1] from 3 to 4.
                if (MainMenu_Controller.objectiveUnlock[1] < 9 && MainMenu_Controller.missionUnlock == 1)
                {
                    
                    MainMenu_Controller.objectiveUnlock[1]++;
                    PlayerPrefs.SetInt("ObjectiveUnlock[1]", MainMenu_Controller.objectiveUnlock[1]);
                }
                else if (MainMenu_Controller.objectiveUnlock[1] == 9)
                {
                    if (MainMenu_Controller.objectiveUnlock[2] < 5 && MainMenu_Controller.missionUnlock == 2)
                    {
                        
                        MainMenu_Controller.objectiveUnlock[2]++;
                        PlayerPrefs.SetInt("ObjectiveUnlock[2]", MainMenu_Controller.objectiveUnlock[2]);
                    }
                    // On a clear that finds objectiveUnlock[1] already at 9, missionUnlock goes
                    // from 1 to 2. This happens only the first time, because the saved once1 key
                    // then blocks it.
                    if (PlayerPrefs.HasKey("once1"))
                    {
                        once1 = PlayerPrefs.GetInt("once1", 0);
                    }
                    else
                    {
                        once1 = 0;
                    }
                    if (once1 == 0)
                    {
                        MainMenu_Controller.missionUnlock = MainMenu_Controller.missionUnlock + 1;
                        PlayerPrefs.SetInt("MissionUnlock", MainMenu_Controller.missionUnlock);
                        once1 = 1;
                        PlayerPrefs.SetInt("once1", 1);
                    }

                }
                // Example: objectiveUnlock[0] is 9 and missionUnlock is 0 when the newest
                // mission-0 level is cleared. No inner branch applies, "once" is unset, so
                // missionUnlock becomes 1 and is saved, which opens mission 1. Every later clear
                // that reaches this block skips it because "once" is then 1.
                if (PlayerPrefs.HasKey("once"))
                {
                    once = PlayerPrefs.GetInt("once", 0);
                }
                else
                {
                    once = 0;
                }
                if (once == 0)
                {
                    MainMenu_Controller.missionUnlock = MainMenu_Controller.missionUnlock + 1;
                    PlayerPrefs.SetInt("MissionUnlock", MainMenu_Controller.missionUnlock);
                    once = 1;
                    PlayerPrefs.SetInt("once", 1);
                }
               

            }
        }
        

        

        yield return new WaitForSeconds(1.2f);

        if (AdsManager.Instance)
        {
            AdsManager.Instance.OnGameComplete();
        }
        // Freezes gameplay behind the complete dialog; the Home, Replay and Next buttons set
        // timeScale back to 1.
        Time.timeScale = 0;
    }

    /// <summary>
    /// Moves score from its current value to target over one second of scaled time. Going from 0 to
    /// 100, a frame at timer 0.5 sets score to 50. The loop can end just short of target, so the
    /// last line sets it exactly.
    /// </summary>
    IEnumerator CountTo(int target)
    {
        int start = score;
        float timer = 0;
        float countTime = 1;

        while (timer < countTime)
        {
            float progress = timer / countTime;
            score = (int)Mathf.Lerp(start, target, progress);
            yield return null;
            timer += Time.deltaTime;
        }
        score = target;
    }

    public void Replay()
    {
        Application.LoadLevel("Gameplay");
    }

    /// <summary>
    /// Waits three seconds before raising isLevelFailed, which Update then turns into
    /// LevelFailed(0).
    /// </summary>
    IEnumerator inoscentKill()
    {
        yield return new WaitForSeconds(3);
        isLevelFailed = true;
        print("calling innoscent killing finction");
    }

    public void innoscentKillLevelFailed()
    {
        StartCoroutine(inoscentKill());
    }

    #endregion
    
    public void ButtonPress(string name)
    {
        // The click plays for every button name, including names the switch doesn't handle.
        if (SoundControl.isSoundOn())
        {
            gamePlaySounds.PlayOneShot(buttonPressSound);
        }

        switch(name)
        {
            case "Home":
                // timeScale is global and isn't reset by a scene load, and the pause and end
                // dialogs leave it at 0, so it is restored before leaving.
                Time.timeScale = 1;
                Application.LoadLevel("MainMenu");
                if(AdsManager.Instance)
                {
                    AdsManager.Instance.OnMainMenuButton();
                }
                break;
            case "Replay":
                Time.timeScale = 1;
                Application.LoadLevel("GamePlay");
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.OnReplayButton();
                }
                break;
            case "Pause":
                PauseDia.SetActive(true);
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.OnGamePause();
                }
                // Same lookup as in the fail flow; it shows the current level's hint on the pause
                // dialog.
                for (int a = 0; a < Singleton<GameController>.Instance.L_Manager.mission.Length; a++)
                    {
                        if (a == LevelManager.selectedMission)
                        {
                            for (int b = 0; b < Singleton<GameController>.Instance.L_Manager.mission[a].Level.Length; b++)
                            {
                                if (b == LevelManager.SelectedLevel)
                                {
                                     pauseHintDetail.text = Singleton<GameController>.Instance.L_Manager.mission[a].levelHintText[b];
                                }
                            }
                        }
                    }
                Time.timeScale = 0;
                break;
            case "Resume":
                PauseDia.SetActive(false);
                Time.timeScale = 1;
                break;
            case "Next":
                Time.timeScale = 1;
                Application.LoadLevel("MainMenu");
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.OnMainMenuButton();
                }
                // Being static, this flag is still set when the MainMenu scene starts.
                nextLevelCheck = true;
                break;
            case "ObjectiveDialogue":
                // Dismissing the objective dialog starts the level. The level timer begins, and
                // lerpCheck makes LevelManager.Update fly the objective camera toward the player
                // while the dialog animates away.
                Singleton<GameController>.Instance.levelControl.LevelTimeCountDown();
                Singleton<GameController>.Instance.L_Manager.lerpCheck = true;
                ObjectiveDia.GetComponent<UIElementAnimationController>().enabled = true;
                StartCoroutine(tailCallingofObjects());
               
                break;
        }
    }
    IEnumerator tailCallingofObjects()
    {
        yield return new WaitForSeconds(0.3f);
        // After 0.3 s the objective camera's viewport grows to the full screen.
        Singleton<GameController>.Instance.L_Manager.objectiveCamera.GetComponent<Camera>().rect = new Rect(0, 0, 1, 1);
        yield return new WaitForSeconds(2.7f);
        UIHud.SetActive(true);
        // Ends the camera flight before the objective camera is switched off, about three seconds
        // after the dialog was dismissed.
        Singleton<GameController>.Instance.L_Manager.lerpCheck = false;
        GameObject llf = Instantiate(levelLoadFadeObj);
        // A fresh fade object covers the camera swap with black over two seconds.
        llf.GetComponent<LevelLoadFade>().FadeAndLoadLevel(Color.black, 2f, true);
        Singleton<GameController>.Instance.L_Manager.weaponCamera.SetActive(true);
        Singleton<GameController>.Instance.L_Manager.objectiveCamera.gameObject.SetActive(false);
        ObjectiveDia.SetActive(false);
        // In the selected mission, the chosen level's gameplay objects turn on, its
        // objective-preview objects turn off, and its other levels are deactivated. In every other
        // mission, the mission root and all its levels are turned off.
        for (int a = 0; a < Singleton<GameController>.Instance.L_Manager.mission.Length; a++)
        {
            if (a == LevelManager.selectedMission)
            {
                for (int b = 0; b < Singleton<GameController>.Instance.L_Manager.mission[a].Level.Length; b++)
                {
                    if (b == LevelManager.SelectedLevel)
                    {
                        Singleton<GameController>.Instance.L_Manager.mission[a].levelObjects[b].SetActive(true);
                        Singleton<GameController>.Instance.L_Manager.mission[a].objectiveObjects[b].SetActive(false);
                    }
                    else
                    {
                        Singleton<GameController>.Instance.L_Manager.mission[a].Level[b].SetActive(false);
                    }
                }
            }
            else
            {
                Singleton<GameController>.Instance.L_Manager.mission[a].currentMission.SetActive(false);
                for (int b = 0; b < Singleton<GameController>.Instance.L_Manager.mission[a].Level.Length; b++)
                {
                    Singleton<GameController>.Instance.L_Manager.mission[a].Level[b].SetActive(false);
                }
            }
        }
    }

    public void ZoomFOVSlider()
    {
        // The slider value goes straight to the active gun's zoom, and the label shows it rounded:
        // a value of 2.6 shows "X 3.00".
        Singleton<GameController>.Instance.weaponBehave.zoomFOV = fovSlider.value;

        this.SliderText.text = "X " + Mathf.Round(fovSlider.value) + ".00";
    }
}
