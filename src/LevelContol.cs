/*
 * Sets up and times one level. It moves the players to the level's start point, registers itself
 * and the player with the GameController singleton, and keeps copies of the enemy and roumer
 * lists. LevelTimeCountDown is started from the objective dialog button; it runs the visible timer
 * and raises isLevelFailed on GameSceneController when time runs out. FireAlertRun makes enemies
 * and hostages react to a shot after a delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelContol : MonoBehaviour
{
    public Transform playerPostion;
    public Transform player;
    public Transform mainPlayer;
    public float levelGold;
    public float levelScore;
    public GameObject[] enemies;
    public GameObject[] roumer;
    public int Killcount;
    public int totalKill;
    GameObject[] currentEnemies;
    GameObject[] currentRoumer;
    public float camX;
    public float camY;
    public float camZ;

    public int LevelTime;
    public Text timerText;

    public Vector3 lastCameraPos;
    void Awake()
    {
        if (mainPlayer)
        {
            // The object is disabled while it is moved and then enabled again, so its OnDisable
            // and OnEnable run around the new pose.
            mainPlayer.gameObject.SetActive(false);
            mainPlayer.position = playerPostion.position;
            mainPlayer.localRotation = playerPostion.localRotation;
            mainPlayer.gameObject.SetActive(true);
        }
    }
    void Start()
    {
        player.position = playerPostion.position;
        Singleton<GameController>.Instance.L_Manager.playerPositionMain = player;
        Singleton<GameController>.Instance.levelControl = this;
        // Copies of the inspector arrays. Unity's == makes destroyed entries compare equal to
        // null, and the fire-reaction loops skip those entries.
        currentEnemies = new GameObject[enemies.Length];
        for (int enemyIndex = 0; enemyIndex < enemies.Length; enemyIndex++)
        {
            currentEnemies[enemyIndex] = enemies[enemyIndex];
        }

        currentRoumer = new GameObject[roumer.Length];
        for (int roumerIndex = 0; roumerIndex < roumer.Length; roumerIndex++)
        {
            currentRoumer[roumerIndex] = roumer[roumerIndex];
        }
    }

    void Update()
    {
    }

    public void LevelTimeCountDown()
    {
        StartCoroutine(Countdown(LevelTime));
    }

    /// <summary>
    /// Example with LevelTime 3: after the 5 s intro wait, the label shows "00 : 2", then "00 : 1",
    /// then "00 : 00", one second apart. One second later the loop ends with LevelTime at 0 and the
    /// level fails.
    /// </summary>
    IEnumerator Countdown(int time)
    {
        yield return new WaitForSeconds(5f);
        while (time > 0)
        {
            time--;
            // At zero the label reads "00 : 00"; if isLevelFailed is already set, it shows the raw
            // count instead.
            if (time > 0 || Singleton<GameController>.Instance.GS_Controller.isLevelFailed)
            {
                timerText.text = "00 : " + time.ToString();
            }
            else
            {
                timerText.text ="00 : 00";
            }
            yield return new WaitForSeconds(1f);
            if (time < 1)
            {
                LevelTime = time;
            }
        }
        StopCoroutine("Countdown");
        // Running out of time always reports failure through GameSceneController's Update. A
        // LevelTime of 0 or less skips the loop and fails right after the five-second wait.
        Singleton<GameController>.Instance.GS_Controller.isLevelFailed = true;
        Debug.Log("Countdown Complete!");

    }

    #region Inn
    public void FireAlertRun(float sec)
    {
        StartCoroutine(EnemiesRunWhenFire(sec));
        StartCoroutine(RoumerRunWhenFire(sec));
    }
    #endregion

    /// <summary>
    /// The loop is bounded by enemies.Length, which matches currentEnemies because Start sized that
    /// array from enemies. Each remaining ShipEnemy plays the Hit_1 reaction; Shooter types return
    /// fire and all others run.
    /// </summary>
    IEnumerator EnemiesRunWhenFire(float sec)
    {
        yield return new WaitForSeconds(sec);
        for (int enemyIndex = 0; enemyIndex < enemies.Length; enemyIndex++)
        {
            if (currentEnemies[enemyIndex] != null)
            {
                ShipEnemy shipEnemy = currentEnemies[enemyIndex].GetComponent<ShipEnemy>();
                if (shipEnemy != null)
                {
                    shipEnemy.GetComponent<Animator>().SetTrigger("Hit_1");
                    if (shipEnemy.enemy_Type.Equals(type.Shooter))
                    {
                        shipEnemy.doFire();
                    }
                    else
                    {
                        shipEnemy.doRun();
                    }

                }
            }
        }
    }

    /// <summary>
    /// Each remaining roumer that has a RoumerWalk gets the Hit_1 trigger, but only the Hostage
    /// type is told to run.
    /// </summary>
    IEnumerator RoumerRunWhenFire(float sec)
    {
        yield return new WaitForSeconds(sec);
        print("it is calling to run of roumer........................");
        for (int roumerIndex = 0; roumerIndex < roumer.Length; roumerIndex++)
        {
            if (currentRoumer[roumerIndex] != null)
            {
                RoumerWalk roumerWalker = currentRoumer[roumerIndex].GetComponent<RoumerWalk>();
                if (roumerWalker != null)
                {
                    roumerWalker.GetComponent<Animator>().SetTrigger("Hit_1");
                    if (roumerWalker.R_Type.Equals(RoumerType.Hostage))
                    {
                        roumerWalker.DoRunRoumer();
                    }
                }
            }
        }
    }
}
