/*
 * Prepares the current mission and level from the static selectedMission, SelectedLevel and
 * selectedGun values. Statics survive scene loads, which lets NextLevel reload Gameplay on another
 * level. Awake places mainPlayer at the level's spawn point. Start registers the manager, and its
 * coroutine turns on the mission, level, objective texts and gun, then parks the objective camera
 * near the target enemy. Update keeps that camera aimed at the target and, while
 * GameSceneController sets lerpCheck, flies it toward the player.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public Transform MainCamera;
    public bool istestMood;
    public int TestMission;
    public int testLevel;
    public Missions[] mission;
    public static int selectedMission;
    public GameObject[] Guns;
    public static int selectedGun;
    public GameObject levelObjectiveSpriteMain;

    public AutoTyping autoTyping;
    public Text objectiveTitle;
    public Transform objectiveCamera, mainTargetEnemy;
    public GameObject levelLoadFadeObj;
    public GameObject weaponCamera;

    float x, y, z;
    /// <summary>
    /// Not serialized, so it only gets a value at runtime, when LevelContol.Start assigns it.
    /// </summary>
    [System.NonSerialized]
    public Transform playerPositionMain;
    public Transform mainPlayer;
    public bool lerpCheck;
   


    void Awake()
    {
        
        // Awake runs before any Start method, so the player is already at the spawn point when
        // other scripts start.
        for (int a = 0; a < mission.Length; a++)
        {
            if (a == selectedMission)
            {
                for (int b = 0; b < mission[a].spawnPosition.Length; b++)
                {
                    if (b == SelectedLevel)
                    {
                        mainPlayer.gameObject.SetActive(false);
                        mainPlayer.position = mission[a].spawnPosition[b].position;
                        mainPlayer.localRotation = mission[a].spawnPosition[b].localRotation;
                        mainPlayer.gameObject.SetActive(true);
                        print("gunposition is setting upno of selected level = " + b);
                    }
                }
            }
        }
    }

    void Start()
    {
        autoTyping = FindObjectOfType<AutoTyping> ();
        Singleton<GameController>.Instance.L_Manager = this;
        StartCoroutine(ObjectiveCamPlusInitializing());

    }
    IEnumerator ObjectiveCamPlusInitializing()
    {
        // Even a zero-second wait postpones the rest of the coroutine to a later frame.
        yield return new WaitForSeconds(0);
        for (int mis = 0;mis<mission.Length;mis++)
        {
            if(mis == selectedMission)
            {
                mission[mis].currentMission.SetActive(true);
                for(int lvl = 0; lvl< mission[mis].Level.Length;lvl++)
                {
                    if(lvl == SelectedLevel)
                    {
                        autoTyping.MyString = mission[mis].levelObjectiveText[lvl];
                        levelObjectiveSpriteMain.GetComponent<Image>().sprite = mission[mis].levelObjectiveSprite[lvl];
                        mission[mis].Level[lvl].SetActive(true);
                        objectiveTitle.text = mission[mis].titles[lvl];
                        mission[mis].objectiveObjects[lvl].SetActive(true);
                        mainTargetEnemy = mission[mis].TargetEnemy[lvl];
                       
                    }
                }
            }
            
        }
        for (int gn = 0; gn < Guns.Length; gn++)
        {
            if (gn == selectedGun)
            {
                Guns[gn].SetActive(true);
                // The active gun's WeaponBehavior is registered so
                // GameSceneController.ZoomFOVSlider can set its zoom.
                Singleton<GameController>.Instance.weaponBehave = Guns[gn].GetComponent<WeaponBehavior>();
            }
            else
            {
                Guns[gn].SetActive(false);
            }
        }
        yield return new WaitForSeconds(0.1f);
        // camX, camY and camZ are the camera's offset from the target: a target at (10, 0, 5) with
        // offset (0, 3, -8) puts the camera at (10, 3, -3).
        x = Singleton<GameController>.Instance.levelControl.camX;
        y = Singleton<GameController>.Instance.levelControl.camY;
        z = Singleton<GameController>.Instance.levelControl.camZ;

        weaponCamera.SetActive(false);
        objectiveCamera.gameObject.SetActive(true);
        objectiveCamera.position = new Vector3(mainTargetEnemy.position.x + x, mainTargetEnemy.position.y + y, mainTargetEnemy.position.z + z);
    }

   void Update ()
    {
        objectiveCamera.LookAt(mainTargetEnemy);
        if(lerpCheck)
        {
            // t is 15 × deltaTime divided by the remaining distance, so the camera moves a steady
            // 15 units per second. At distance 30 and deltaTime 0.02, t is 0.01 and the step is
            // 0.3 units. Near the end t passes 1, Lerp clamps it, and the camera lands on the
            // player.
            objectiveCamera.position = Vector3.Lerp(objectiveCamera.position, playerPositionMain.position, 15 * Time.deltaTime / Vector3.Distance(objectiveCamera.position, playerPositionMain.position));
        }
    }

    /// <summary>
    /// Static and starting at 0, so the chosen level survives the scene reload in NextLevel.
    /// </summary>
    public static int SelectedLevel = 0;
    public void NextLevel(int LevelNbr)
    {
        SelectedLevel = LevelNbr;
        Application.LoadLevel("Gameplay");
    }
}
