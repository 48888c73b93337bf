using UnityEngine;

public enum type { Shooter, Runner }

/// <summary>
/// An enemy's reaction to gunfire: shooters fire back, runners run, through its Animator.
/// </summary>
public class ShipEnemy : MonoBehaviour
{
    public type enemy_Type;

    public void doFire()
    {
        GetComponent<Animator>().SetTrigger("Fire");
    }

    public void doRun()
    {
        GetComponent<Animator>().SetTrigger("Run");
    }
}
