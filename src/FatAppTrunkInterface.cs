/*
 * Reference-counts clients of a Java class and forwards lifecycle changes to its static methods p,
 * q and r.
 */
using UnityEngine;
using ElneRex;

public class FatAppTrunkInterface {

    static int gNumClients;
    static bool gResumed;

    static AndroidJavaClass getTrunk()
    {
        return FatApp_AndroidJava.NewAndroidJavaClass("com.elnerex.fatapptrunk.a");
    }

    public static void clientAwake()
    {
        // Only the first client calls p, passing the UnityPlayer class and the current activity.
        if (gNumClients++ == 0) {
            AndroidJavaClass trunk = getTrunk();
            trunk.CallStatic("p", new object[] { FatApp_AndroidJava.GetUnityPlayerClass(), FatApp_AndroidJava.GetCurrentActivity() });	// p(UnityPlayerClass unityPlayerClass, Activity currentActivity)
            gResumed = true;
        }
    }

    public static void clientPause(bool pauseStatus)
    {
        // Acts only on a real change, pausing while resumed or resuming while paused, and only
        // with at least one client; repeated pause events are dropped.
        if ((gResumed == pauseStatus) && (gNumClients > 0)) {
            gResumed = !pauseStatus;
            AndroidJavaClass trunk = getTrunk();
            trunk.CallStatic("q", new object[] { pauseStatus });	// q(boolean isPause)
        }
    }

    public static void clientDestroy()
    {
        // When the last client leaves, a pending resume is closed with q(true) before r is called.
        if (--gNumClients == 0) {
            AndroidJavaClass trunk = getTrunk();
            if (gResumed) {
                gResumed = false;
                trunk.CallStatic("q", true);	// q(boolean isPause)
            }
            trunk.CallStatic("r");					// r()

        }

    }

}
