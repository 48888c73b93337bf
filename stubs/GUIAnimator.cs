// Stands in for the UI animation asset: there is no renderer here, so its component has no members.
using UnityEngine;

namespace GUIAnimator
{
}

public class UIElementAnimationController : MonoBehaviour
{
}
