using UnityEngine;

public enum RoumerType { Innocent, Hostage }

/// <summary>
/// A civilian walking the level. isInnoscent is raised when an innocent is shot, and read by the
/// failure dialog.
/// </summary>
public class RoumerWalk : MonoBehaviour
{
    public static bool isInnoscent;
    public RoumerType R_Type;

    public void DoRunRoumer()
    {
        GetComponent<Animator>().SetTrigger("Run");
    }
}
