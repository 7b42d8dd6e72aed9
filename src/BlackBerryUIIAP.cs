/// <summary>
/// Unity component that declares no fields or methods of its own.
/// </summary>
public class BlackBerryUIIAP : UnityEngine.MonoBehaviour
{
}
