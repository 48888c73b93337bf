/*
 * Wires a whole playable scene out of bare GameObjects and hands back the three pieces that the
 * example and the tests drive: the LevelManager, the GameSceneController and the LevelContol of
 * the chosen level. Load must run first, since it writes the static selection that the game
 * scripts read and clears the previous scene through Host.Unload. Nothing runs while the scene is
 * built; Awake, Start and Update only happen once Host.Play steps frames, so objects built
 * inactive here stay idle until game code turns them on. Enemy, Roumer, Make and Add are the small
 * builders that Load uses for its objects.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Gameplay scene in code, as its scene file would hold it, and loads it as the host
/// would: 2 missions of 2 levels each, two guns, the cameras, the player, the dialogs and the HUD.
/// </summary>
public class GameplayScene
{
    public LevelManager levelManager;
    public GameSceneController game;
    public LevelContol levelControl;

    /// <summary>
    /// Sets the selections as the menu does before the load, with time running as the menu leaves
    /// it, then replaces the previous scene.
    /// </summary>
    public static GameplayScene Load(int mission, int level, int gun)
    {
        // These are statics, so they outlive the Unload below. Valid mission and level indexes are
        // only 0 and 1, since two of each are built; any other index makes the lookup on the
        // return line throw.
        LevelManager.selectedMission = mission;
        LevelManager.SelectedLevel = level;
        LevelManager.selectedGun = gun;
        // A previous scene may have left time frozen, as completion and failure set timeScale to 0
        // in the tests. With timeScale 0, Host.Play advances no time, so no timer or wait would
        // ever finish.
        Time.timeScale = 1;
        Host.Unload();
        // Made after Unload so that it survives it; its Awake sets AdsManager.Instance only on the
        // first frame of Host.Play.
        new GameObject("AdsManager").AddComponent<AdsManager>();

        GameObject prefabs = Make("Prefabs", null);
        // An inactive parent keeps the fade template out of the frame loop, since Host only calls
        // behaviours whose object is active in the hierarchy.
        prefabs.SetActive(false);
        GameObject fade = Make("LevelLoadFade", prefabs);
        fade.AddComponent<Image>();
        fade.AddComponent<LevelLoadFade>();

        LevelManager lm = new GameObject("LevelManager").AddComponent<LevelManager>();
        lm.levelLoadFadeObj = fade;
        lm.mainPlayer = Make("Player", null).transform;
        lm.mainPlayer.gameObject.AddComponent<WorldRecenter>();
        lm.weaponCamera = Make("WeaponCamera", lm.mainPlayer.gameObject);
        lm.Guns = new GameObject[] { Make("Pistol", lm.weaponCamera), Make("Sniper", lm.weaponCamera) };
        foreach (GameObject g in lm.Guns)
        {
            g.AddComponent<WeaponBehavior>();
        }
        lm.objectiveCamera = Make("ObjectiveCamera", null).transform;
        // Rect(0.5, 0, 0.5, 1) starts the objective camera on the right half of the screen; the
        // tests expect it to become (0, 0, 1, 1) after the objective dialog is closed.
        lm.objectiveCamera.gameObject.AddComponent<Camera>().rect = new Rect(0.5f, 0, 0.5f, 1);

        GameSceneController gs = new GameObject("GameSceneController").AddComponent<GameSceneController>();
        gs.levelLoadFadeObj = fade;
        gs.ObjectiveDia = Make("ObjectiveDialogue", null);
        gs.ObjectiveDia.AddComponent<UIElementAnimationController>().enabled = false;
        gs.autoTyping = Add<Text>("ObjectiveText", gs.ObjectiveDia).gameObject.AddComponent<AutoTyping>();
        lm.objectiveTitle = Add<Text>("ObjectiveTitle", gs.ObjectiveDia);
        lm.levelObjectiveSpriteMain = Add<Image>("ObjectiveSprite", gs.ObjectiveDia).gameObject;
        // The pause, failure, completion and HUD dialogs start inactive, so only the objective
        // dialog is open at load.
        gs.PauseDia = Make("PauseDialogue", null, false);
        gs.pauseHintDetail = Add<Text>("Hint", gs.PauseDia);
        gs.LevelFailedDia = Make("LevelFailedDialogue", null, false);
        gs.levelfainedHintDetail = Add<Text>("Hint", gs.LevelFailedDia);
        gs.levelComplete = Make("LevelCompleteDialogue", null, false);
        gs.goldText = Add<Text>("Gold", gs.levelComplete);
        gs.scoreText = Add<Text>("Score", gs.levelComplete);
        gs.UIHud = Make("HUD", null, false);
        Text timer = Add<Text>("Timer", gs.UIHud);
        gs.fovSlider = Add<Slider>("ZoomSlider", gs.UIHud);
        gs.SliderText = Add<Text>("ZoomLabel", gs.UIHud);
        gs.GameplayMusic = Add<AudioSource>("Music", gs.gameObject);
        gs.gamePlaySounds = Add<AudioSource>("Sounds", gs.gameObject);
        gs.buttonPressSound = new AudioClip { name = "ButtonPress" };
        gs.levelCompleteMusic = new AudioClip { name = "LevelCompleteMusic" };
        gs.LevelFailedMusic = new AudioClip { name = "LevelFailedMusic" };

        lm.mission = new Missions[2];
        for (int m = 0; m < lm.mission.Length; m++)
        {
            Missions ms = lm.mission[m] = new Missions();
            ms.currentMission = Make("Mission" + m, null);
            ms.Level = new GameObject[2];
            ms.levelObjects = new GameObject[2];
            ms.objectiveObjects = new GameObject[2];
            ms.levelObjectiveSprite = new Sprite[2];
            ms.levelObjectiveText = new string[2];
            ms.titles = new string[2];
            ms.TargetEnemy = new Transform[2];
            ms.levelHintText = new string[2];
            ms.spawnPosition = new Transform[2];
            for (int l = 0; l < ms.Level.Length; l++)
            {
                // k numbers the four levels across both missions from 0 to 3 (mission 1, level 0
                // gives k = 2) and drives every per-level value below; id is the one-based label,
                // so m = 0, l = 1 gives "1-2".
                int k = 2 * m + l;
                string id = (m + 1) + "-" + (l + 1);
                GameObject lv = ms.Level[l] = Make("Level" + id, ms.currentMission, false);
                ms.levelObjects[l] = Make("LevelObjects", lv, false);
                ms.objectiveObjects[l] = Make("ObjectiveObjects", lv, false);
                ms.levelObjectiveSprite[l] = new Sprite { name = "Objective" + id };
                ms.levelObjectiveText[l] = "Take out the target of level " + id + ".";
                ms.titles[l] = "Mission " + id;
                ms.levelHintText[l] = "Hint " + id + ": shoot the target first.";
                ms.spawnPosition[l] = Make("Spawn", lv).transform;
                // Spawns sit 50 units apart along x, for example (50, 0, 10) for k = 1. Their
                // parents are never moved, so this world position is also the local one.
                ms.spawnPosition[l].position = new Vector3(50 * k, 0, 10);

                LevelContol lc = lv.AddComponent<LevelContol>();
                // For k = 1 this gives 25 seconds, 110 gold, 1100 score and a camera offset of (6,
                // 3, -10) from the target.
                lc.LevelTime = 20 + 5 * k;
                lc.levelGold = 100 + 10 * k;
                lc.levelScore = 1000 + 100 * k;
                lc.camX = 5 + k;
                lc.camY = 3;
                lc.camZ = -10;
                lc.timerText = timer;
                lc.playerPostion = ms.spawnPosition[l];
                lc.player = lc.mainPlayer = lm.mainPlayer;
                // The Shooter comes first, so enemies[0] is the level's target below.
                lc.enemies = new GameObject[] { Enemy(lv, type.Shooter), Enemy(lv, type.Runner) };
                lc.roumer = new GameObject[] { Roumer(lv, RoumerType.Innocent), Roumer(lv, RoumerType.Hostage) };
                ms.TargetEnemy[l] = lc.enemies[0].transform;
                // The target stands 50 units ahead of its spawn on z, for example (50, 0, 60) for
                // k = 1.
                ms.TargetEnemy[l].position = new Vector3(50 * k, 0, 60);
            }
        }
        // Always mission 0 level 0's target, whatever was selected.
        lm.mainTargetEnemy = lm.mission[0].TargetEnemy[0];
        return new GameplayScene { levelManager = lm, game = gs, levelControl = lm.mission[mission].Level[level].GetComponent<LevelContol>() };
    }

    static GameObject Enemy(GameObject level, type enemyType)
    {
        // The enemy lives on its own child, named "Shooter" or "Runner" after its type, with an
        // Animator that the fire-alert reactions set triggers on.
        ShipEnemy enemy = Add<ShipEnemy>(enemyType.ToString(), level);
        enemy.gameObject.AddComponent<Animator>();
        enemy.enemy_Type = enemyType;
        return enemy.gameObject;
    }

    static GameObject Roumer(GameObject level, RoumerType roumerType)
    {
        RoumerWalk roumer = Add<RoumerWalk>(roumerType.ToString(), level);
        roumer.gameObject.AddComponent<Animator>();
        roumer.R_Type = roumerType;
        return roumer.gameObject;
    }

    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        // A null or destroyed parent leaves the object at the root, through Object's bool
        // conversion.
        go.transform.parent = parent ? parent.transform : null;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }
}
