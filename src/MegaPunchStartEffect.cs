using UnityEngine;

/// <summary>
/// Serialized effects of a mega punch's start (Constants._MegaPunchStartEffects).
/// </summary>
[System.Serializable]
public class MegaPunchStartEffect
{
}
