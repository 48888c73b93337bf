using UnityEngine;

/// <summary>
/// The unlocked objective count of each mission and the unlocked mission, starting from the keys
/// GameSceneController saves them under, so saved progress carries on.
/// </summary>
public class MainMenu_Controller
{
    public static int[] objectiveUnlock = { PlayerPrefs.GetInt("ObjectiveUnlock[0]"), PlayerPrefs.GetInt("ObjectiveUnlock[1]"), PlayerPrefs.GetInt("ObjectiveUnlock[2]") };
    public static int missionUnlock = PlayerPrefs.GetInt("MissionUnlock");
}
