/*
 * Declares an empty MonoBehaviour with no fields or methods, so attaching it adds no behaviour.
 */
using UnityEngine;
using of;

public class UpgradeStatsUpdater : MonoBehaviour
{
}
