/*
 * Each time the object is enabled, hides the sign only when the player's flag list contains both
 * 5000 and 5001, and shows it otherwise.
 */
using UnityEngine;

public class FirstChargeFlag : MonoBehaviour {

    public GameObject m_Sign_Obj;

	// Use this for initialization
    void OnEnable()
    {
        if (PlayerHelper.InStance().mLadiesWealFlag.Contains(5000) && PlayerHelper.InStance().mLadiesWealFlag.Contains(5001))
        {
            m_Sign_Obj.SetActive(false);
        }
        else
        { 
            m_Sign_Obj.SetActive(true);
        }
    }
}
