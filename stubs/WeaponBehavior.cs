// Stands in for the weapon component of the first-person kit that WorldRecenter.cs comes from.
using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
    public float zoomFOV;
}
