/*
 * Cheat switch that always reads false, with Apply and four protected helpers whose bodies are
 * empty.
 */
using UnityEngine;

public class CheatManager
{
    public static bool enable { get { return false; } }

    public static void Apply()
    {
    }
    protected static void UpgradeBoxer()
    {
    }
    protected static void UnlockBoxers()
    {
    }
    protected static void UnlockGameModes()
    {
    }
    protected static void CheatMoney()
    {
    }
}
