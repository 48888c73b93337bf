/*
 * Drives the example scene through GameSceneController and LevelContol and checks the dialogs,
 * texts, saved prefs and log lines that result at set moments of play. Each test builds a fresh
 * scene, but PlayerPrefs, the MainMenu_Controller counters, the selection statics, Time and the
 * isInnoscent flag live for the whole process, so the constructor puts them back to a known start.
 * Timings follow Host.Play's 60 steps per second, so a pair such as Play(0.9) then Play(0.2)
 * brackets an event due at about one second.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test loads the example's Gameplay scene, plays it in the frame loop and reads the log.
/// </summary>
public class GameplayTests
{
    readonly StringWriter log = new StringWriter();

    public GameplayTests()
    {
        // Debug.Log writes to Console, so the ad calls and other log lines land in this test's own
        // log.
        System.Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        // The static initializers read PlayerPrefs only once, so clearing the prefs above does not
        // reset these; they are set directly instead.
        MainMenu_Controller.objectiveUnlock = new int[3];
        MainMenu_Controller.missionUnlock = 0;
        RoumerWalk.isInnoscent = false;
    }

    /// <summary>Loads the scene and plays its first second, the objective intro.</summary>
    static GameplayScene Open(int mission, int level, int gun = 0)
    {
        GameplayScene scene = GameplayScene.Load(mission, level, gun);
        Host.Play(1);
        return scene;
    }

    [Fact]
    public void SceneOpensOnTheSelectedLevel()
    {
        GameplayScene scene = GameplayScene.Load(0, 1, 1);
        Host.Play(2);
        LevelManager lm = scene.levelManager;
        Missions ms = lm.mission[0];

        // Level 1 of mission 0 has k = 1, so the player should stand at the spawn (50, 0, 10).
        Assert.Equal(ms.spawnPosition[1].position, lm.mainPlayer.position);
        Assert.True(ms.currentMission.activeSelf && ms.Level[1].activeSelf && ms.objectiveObjects[1].activeSelf);
        Assert.False(ms.Level[0].activeSelf);
        Assert.Equal(ms.levelObjectiveText[1], scene.game.autoTyping.GetComponent<Text>().text);
        Assert.Equal(ms.titles[1], lm.objectiveTitle.text);
        Assert.Same(ms.levelObjectiveSprite[1], lm.levelObjectiveSpriteMain.GetComponent<Image>().sprite);
        Assert.True(lm.Guns[1].activeSelf);
        Assert.False(lm.Guns[0].activeSelf || lm.weaponCamera.activeSelf);
        Vector3 target = ms.TargetEnemy[1].position;
        Vector3 offset = new Vector3(scene.levelControl.camX, scene.levelControl.camY, scene.levelControl.camZ);
        // Target (50, 0, 60) plus offset (6, 3, -10) puts the camera at (56, 3, 50).
        Assert.Equal(target + offset, lm.objectiveCamera.position);
        // The camera's forward axis, turned by its rotation, points back along the offset.
        Quaternion q = lm.objectiveCamera.localRotation;
        // This is the z axis rotated by q. For the offset above, whose length is √145 ≈ 12.04, the
        // expected direction is about (-0.50, -0.25, 0.83).
        Vector3 forward = new Vector3(2 * (q.x * q.z + q.w * q.y), 2 * (q.y * q.z - q.w * q.x), 1 - 2 * (q.x * q.x + q.y * q.y));
        Assert.True(Vector3.Distance(forward, new Vector3(-offset.x / offset.magnitude, -offset.y / offset.magnitude, -offset.z / offset.magnitude)) < 0.001f);
        Assert.True(scene.game.GameplayMusic.isPlaying);
        Assert.Contains("HideBanner", log.ToString());
    }

    [Fact]
    public void ClosingTheObjectiveDialogHandsOverToTheLevel()
    {
        GameplayScene scene = Open(0, 1);
        LevelManager lm = scene.levelManager;
        // Taken while the objective camera still frames the target, to check later that it has
        // moved toward the player.
        float distance = Vector3.Distance(lm.objectiveCamera.position, lm.mainPlayer.position);
        scene.game.ButtonPress("ObjectiveDialogue");
        // The camera keeps its half-screen rect 0.2 s after the press and is full-screen by 0.35
        // s.
        Host.Play(0.2f);
        Assert.NotEqual(new Rect(0, 0, 1, 1), lm.objectiveCamera.GetComponent<Camera>().rect);
        Host.Play(0.15f);
        Assert.Equal(new Rect(0, 0, 1, 1), lm.objectiveCamera.GetComponent<Camera>().rect);
        Assert.True(Vector3.Distance(lm.objectiveCamera.position, lm.mainPlayer.position) < distance);
        Assert.False(scene.game.UIHud.activeSelf);

        // By 3.1 s after the press the fade is nearly opaque and the level's own objects have
        // replaced the objective ones; two seconds later the fade object is gone.
        Host.Play(2.75f);
        Image fade = Object.FindObjectOfType<LevelLoadFade>().GetComponent<Image>();
        Assert.InRange(fade.color.a, 0.9f, 1f);
        Assert.True(scene.game.UIHud.activeSelf && lm.weaponCamera.activeSelf && lm.mission[0].levelObjects[1].activeSelf);
        Assert.False(lm.objectiveCamera.gameObject.activeSelf || scene.game.ObjectiveDia.activeSelf || lm.mission[0].objectiveObjects[1].activeSelf);
        Assert.False(lm.mission[0].Level[0].activeSelf || lm.mission[1].currentMission.activeSelf || lm.mission[1].Level[0].activeSelf);
        Host.Play(2);
        Assert.Null(Object.FindObjectOfType<LevelLoadFade>());
    }

    [Fact]
    public void CountdownTicksAndFailsTheLevelAtZero()
    {
        GameplayScene scene = Open(0, 0);
        scene.game.ButtonPress("ObjectiveDialogue");
        // Level 0 of mission 0 has k = 0, so LevelTime is 20. The timer text stays empty until
        // about 5 s after the dialog closes, then shows 19 and counts down by one each second.
        Host.Play(4.9f);
        Assert.Equal("", scene.levelControl.timerText.text);
        Host.Play(0.2f);
        Assert.Equal("00 : 19", scene.levelControl.timerText.text);
        Host.Play(1);
        Assert.Equal("00 : 18", scene.levelControl.timerText.text);
        Host.Play(17.8f);
        // Late in the count the seconds show as "1", not padded to two digits; "00 : 00" and the
        // failure dialog follow by 25.5 s.
        Assert.Equal("00 : 1", scene.levelControl.timerText.text);
        Assert.False(scene.game.LevelFailedDia.activeSelf);
        Host.Play(1.6f);
        Assert.Equal("00 : 00", scene.levelControl.timerText.text);
        Assert.True(scene.game.LevelFailedDia.activeSelf);
    }

    [Fact]
    public void LevelFailedShowsTheHintThenFreezesTime()
    {
        GameplayScene scene = Open(1, 1);
        // The failure dialog opens about a second after the call with mission 1 level 1's hint
        // while time still runs; timeScale drops to 0 only after a further 1.5 s.
        scene.game.LevelFailed(1);
        Host.Play(0.9f);
        Assert.False(scene.game.LevelFailedDia.activeSelf);
        Host.Play(0.2f);
        Assert.True(scene.game.LevelFailedDia.activeSelf);
        Assert.Equal(scene.levelManager.mission[1].levelHintText[1], scene.game.levelfainedHintDetail.text);
        Assert.Contains("PlayOneShot LevelFailedMusic", log.ToString());
        Assert.Equal(1, Time.timeScale);
        Host.Play(1.5f);
        Assert.Contains("OnGameFail", log.ToString());
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void InnocentKillFailsWithTheInnocentMessageOnce()
    {
        GameplayScene scene = Open(0, 0);
        // The innocent path waits about 3 s instead of 1 and clears the flag, so a later ordinary
        // failure shows the level's hint again.
        RoumerWalk.isInnoscent = true;
        scene.game.innoscentKillLevelFailed();
        Host.Play(2.9f);
        Assert.False(scene.game.LevelFailedDia.activeSelf);
        Host.Play(0.2f);
        Assert.True(scene.game.LevelFailedDia.activeSelf);
        Assert.StartsWith("Oh thats innocent", scene.game.levelfainedHintDetail.text);
        Assert.False(RoumerWalk.isInnoscent);
        scene.game.LevelFailed(0);
        Host.Play(0.1f);
        Assert.Equal(scene.levelManager.mission[0].levelHintText[0], scene.game.levelfainedHintDetail.text);
    }

    /// <summary>Raises the complete flag and plays past the completion, then lets time run again.</summary>
    static void Complete(GameplayScene scene)
    {
        scene.game.isLevelComplete = true;
        Host.Play(5);
        // Completion leaves timeScale at 0, and at 0 Host.Play advances no time, so without this a
        // following Complete call would never reach the completion.
        Time.timeScale = 1;
    }

    [Fact]
    public void LevelCompleteAddsRewardsAndUnlocksTheNextLevel()
    {
        GameplayScene scene = Open(0, 0);
        // Seeds existing gold so that the level's 100 gold (k = 0) is seen added to it: 100 + 100
        // = 200.
        PlayerPrefs.SetFloat("TotalGold", 100);
        scene.game.isLevelComplete = true;
        Host.Play(2.9f);
        Assert.False(scene.game.levelComplete.activeSelf);
        Host.Play(0.4f);
        Assert.True(scene.game.levelComplete.activeSelf);
        Assert.Equal("100", scene.game.goldText.text);
        Assert.Equal("1000", scene.game.scoreText.text);
        Assert.Equal(200, PlayerPrefs.GetFloat("TotalGold"));
        Assert.Equal(1000, PlayerPrefs.GetFloat("TotalScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("ObjectiveUnlock[0]"));
        Assert.Equal(1, MainMenu_Controller.objectiveUnlock[0]);
        Host.Play(1.2f);
        Assert.Contains("OnGameComplete", log.ToString());
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void LevelCompleteUnlocksOnlyTheNewestLevelOfTheCurrentMission()
    {
        GameplayScene scene = Open(0, 1);
        // A replay of an older level whose index is the second mission's unlock index.
        PlayerPrefs.SetInt("ObjectiveUnlock[0]", 3);
        PlayerPrefs.SetInt("ObjectiveUnlock[1]", 1);
        MainMenu_Controller.objectiveUnlock = new int[] { 3, 1, 0 };
        Complete(scene);
        // Nothing moves, neither the saved counts nor the static copy.
        Assert.Equal(new int[] { 3, 1, 0 }, MainMenu_Controller.objectiveUnlock);
        Assert.Equal(3, PlayerPrefs.GetInt("ObjectiveUnlock[0]"));

        // Clearing the first mission's last level raises missionUnlock a single time ("once");
        // replaying it then moves nothing, and the second mission moves from its own newest level.
        PlayerPrefs.SetInt("ObjectiveUnlock[0]", 9);
        PlayerPrefs.SetInt("ObjectiveUnlock[1]", 4);
        MainMenu_Controller.objectiveUnlock = new int[] { 9, 4, 0 };
        // The selection statics are changed without reloading the scene, which has only two levels
        // per mission.
        LevelManager.SelectedLevel = 9;
        Complete(scene);
        Complete(scene);
        Assert.Equal(new int[] { 9, 4, 0 }, MainMenu_Controller.objectiveUnlock);
        Assert.Equal(1, PlayerPrefs.GetInt("MissionUnlock"));
        LevelManager.selectedMission = 1;
        LevelManager.SelectedLevel = 4;
        Complete(scene);
        Assert.Equal(5, PlayerPrefs.GetInt("ObjectiveUnlock[1]"));
        Assert.Equal(1, MainMenu_Controller.missionUnlock);

        // The second mission is full too: its last level raises missionUnlock a single time
        // ("once1"), and then the third mission moves.
        PlayerPrefs.SetInt("ObjectiveUnlock[1]", 9);
        MainMenu_Controller.objectiveUnlock[1] = 9;
        LevelManager.SelectedLevel = 9;
        Complete(scene);
        Assert.Equal(2, PlayerPrefs.GetInt("MissionUnlock"));
        Assert.Equal(0, MainMenu_Controller.objectiveUnlock[2]);
        LevelManager.selectedMission = 2;
        LevelManager.SelectedLevel = 0;
        Complete(scene);
        Assert.Equal(1, PlayerPrefs.GetInt("ObjectiveUnlock[2]"));
        Assert.Equal(2, MainMenu_Controller.missionUnlock);
    }

    [Fact]
    public void HintOfAMissionOrLevelOutOfRangeLeavesTheTextAsItWas()
    {
        GameplayScene scene = Open(0, 0);
        scene.game.pauseHintDetail.text = "pause";
        scene.game.levelfainedHintDetail.text = "failed";
        // Mission index 2 lies past the two built missions, and level index 2 further down lies
        // past the two built levels. In both cases the hint text keeps what was written into it
        // above.
        LevelManager.selectedMission = 2;
        scene.game.ButtonPress("Pause");
        Assert.Equal("pause", scene.game.pauseHintDetail.text);
        LevelManager.selectedMission = 0;
        LevelManager.SelectedLevel = 2;
        scene.game.LevelFailed(0);
        Host.Play(0.1f);
        Assert.True(scene.game.LevelFailedDia.activeSelf);
        Assert.Equal("failed", scene.game.levelfainedHintDetail.text);
    }

    [Fact]
    public void PauseFreezesTimeAndResumeRunsItAgain()
    {
        GameplayScene scene = Open(0, 1);
        scene.game.ButtonPress("Pause");
        Assert.True(scene.game.PauseDia.activeSelf);
        Assert.Equal(scene.levelManager.mission[0].levelHintText[1], scene.game.pauseHintDetail.text);
        Assert.Contains("OnGamePause", log.ToString());
        // With timeScale 0, every Play step adds 0 to Time.time, so an unchanged clock shows the
        // pause took hold.
        float time = Time.time;
        Host.Play(1);
        Assert.Equal(time, Time.time);
        scene.game.ButtonPress("Resume");
        Assert.False(scene.game.PauseDia.activeSelf);
        Host.Play(1);
        Assert.True(Time.time > time);
    }

    [Fact]
    public void LeaveAndRestartAskForTheirSceneWithTimeRunning()
    {
        GameplayScene scene = Open(0, 0);
        GameSceneController.nextLevelCheck = false;
        // Each button starts from frozen time, to show that it sets timeScale back to 1 before
        // asking for its scene. The log is cleared so that each ad call is matched to its own
        // button.
        foreach ((string button, string level, string ad) in new[] { ("Home", "MainMenu", "OnMainMenuButton"), ("Replay", "GamePlay", "OnReplayButton"), ("Next", "MainMenu", "OnMainMenuButton") })
        {
            Time.timeScale = 0;
            log.GetStringBuilder().Clear();
            scene.game.ButtonPress(button);
            Assert.Equal(1, Time.timeScale);
            Assert.Equal(level, Application.requestedLevel);
            Assert.Contains(ad, log.ToString());
            Assert.Contains("PlayOneShot ButtonPress", log.ToString());
        }
        Assert.True(GameSceneController.nextLevelCheck);
        Application.requestedLevel = null;
        scene.game.Replay();
        Assert.Equal("Gameplay", Application.requestedLevel);
        scene.levelManager.NextLevel(1);
        Assert.Equal(1, LevelManager.SelectedLevel);
    }

    [Fact]
    public void ButtonPressUnknownOnlyClicksAndMusicOffStaysSilent()
    {
        // Set before loading, so SoundControl.isMusicOn reads 0 and the gameplay music never
        // starts.
        PlayerPrefs.SetInt("Music", 0);
        GameplayScene scene = Open(0, 0);
        Assert.False(scene.game.GameplayMusic.isPlaying);
        // An odd timeScale of 0.5 shows that the unknown name leaves time alone.
        Time.timeScale = 0.5f;
        scene.game.ButtonPress("Unknown");
        Assert.Contains("PlayOneShot ButtonPress", log.ToString());
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Null(Application.requestedLevel);
        Assert.True(scene.game.ObjectiveDia.activeSelf);
        Assert.False(scene.game.PauseDia.activeSelf || scene.game.UIHud.activeSelf);
    }

    [Fact]
    public void FireAlertMakesEnemiesAndHostagesReact()
    {
        GameplayScene scene = GameplayScene.Load(0, 0, 0);
        LevelContol lc = scene.levelControl;
        // The copies are made before the first frame so they get Awake and Start like the rest;
        // here they have no parent and sit at the origin.
        GameObject dead = Object.Instantiate(lc.enemies[1]), gone = Object.Instantiate(lc.roumer[1]);
        lc.enemies = new GameObject[] { dead, lc.enemies[0], lc.enemies[1] };
        lc.roumer = new GameObject[] { gone, lc.roumer[0], lc.roumer[1] };
        Host.Play(1);
        // The destroyed copies come first in each array, so FireAlertRun meets a dead enemy and a
        // dead civilian before the live ones, which must still react.
        Object.Destroy(dead);
        Object.Destroy(gone);
        lc.FireAlertRun(1);
        Animator shooter = lc.enemies[1].GetComponent<Animator>(), runner = lc.enemies[2].GetComponent<Animator>();
        Animator innocent = lc.roumer[1].GetComponent<Animator>(), hostage = lc.roumer[2].GetComponent<Animator>();
        // The reactions land between 0.9 and 1.1 s after the alert: shooters fire, runners and
        // hostages run, and innocents are hit without running.
        Host.Play(0.9f);
        Assert.False(shooter.GetBool("Hit_1") || hostage.GetBool("Hit_1"));
        Host.Play(0.2f);
        Assert.True(shooter.GetBool("Hit_1") && shooter.GetBool("Fire") && !shooter.GetBool("Run"));
        Assert.True(runner.GetBool("Hit_1") && runner.GetBool("Run") && !runner.GetBool("Fire"));
        Assert.True(innocent.GetBool("Hit_1") && !innocent.GetBool("Run"));
        Assert.True(hostage.GetBool("Hit_1") && hostage.GetBool("Run"));
    }

    [Fact]
    public void ZoomSliderSetsTheWeaponZoomAndRoundedLabel()
    {
        GameplayScene scene = Open(0, 0, 1);
        // The selected gun (1) takes the slider's 3.6 as it is, while the label rounds it to 4 and
        // shows two decimals.
        scene.game.fovSlider.value = 3.6f;
        scene.game.ZoomFOVSlider();
        Assert.Equal(3.6f, scene.levelManager.Guns[1].GetComponent<WeaponBehavior>().zoomFOV);
        Assert.Equal("X 4.00", scene.game.SliderText.text);
    }
}
