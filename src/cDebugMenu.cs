/*
 * Offers a static AddDebugClass entry point that takes a type, an object and a flag and returns at
 * once.
 */
using System;

public class cDebugMenu : UnityEngine.MonoBehaviour
{
    public static void AddDebugClass(Type type, object obj, bool all)
    { return; }
}
