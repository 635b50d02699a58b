/*
 * Shows m_Sign_Obj whenever any entry in the coin bank's prize-flag array is still 0 and hides it
 * once every entry is nonzero, rechecking each time the object is enabled.
 */
using UnityEngine;

public class CoinBankStatus : MonoBehaviour
{
    public GameObject m_Sign_Obj;

    void OnEnable()
    {
        bool bHasGetAll = true;
        for(int i=0; i<Singleton<CoilBankHelper>.InStance().mGetPrizeFlag.Length; i++)
        {
            if(0 == Singleton<CoilBankHelper>.InStance().mGetPrizeFlag[i])
            {
                bHasGetAll = false;
                break;
            }
        }

        // An empty flag array leaves bHasGetAll true, so the sign is hidden.
        if(true == bHasGetAll)
        {
            m_Sign_Obj.SetActive(false);
        }
        else
        {
            m_Sign_Obj.SetActive(true);
        }
    }
}
