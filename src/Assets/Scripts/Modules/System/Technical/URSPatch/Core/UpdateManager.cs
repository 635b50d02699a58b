/*
 * Keeps a single Dispatcher on a GameObject named "UpdateManager"; it is created on first request
 * and disposed and destroyed on request.
 */
using UnityEngine;

public class UpdateManager
{


    private static Dispatcher mDisp = null;
    public static Dispatcher CreateUpdateDispatcher()
    {
        if (null == mDisp)
        {
            GameObject obj = new GameObject("UpdateManager");
            mDisp = obj.AddComponent<Dispatcher>();
        }

        return mDisp;
    }

    public static void DestoryUpdateDispatcher()
    {
        if (null == mDisp)
        {
            return;
        }

        mDisp.Dispose();
        // Destroys the Dispatcher component, not the GameObject that holds it.
        GameObject.Destroy(mDisp);
        mDisp = null;
    }

}
