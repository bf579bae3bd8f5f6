using UnityEngine;

/// <summary>
/// The custom face editor of the sign-up panel (RegisterUI._CustomFace). The game reads nothing of
/// it; the face photo itself is taken by CustomFaceCamera.
/// </summary>
public class UICustomFace : MonoBehaviour
{
}
