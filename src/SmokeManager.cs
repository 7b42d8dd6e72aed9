using UnityEngine;

/// <summary>
/// The aircraft's smoke. PlaneTween disables it on the menu model.
/// </summary>
public class SmokeManager : MonoBehaviour {
}
