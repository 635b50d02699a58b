/*
 * Animates a score shown as five digit sprites. SetDestNum sets the target and can restart the
 * count from zero. Each Update moves the current value part of the way toward the target. It then
 * sets the sprite names num-0 to num-9 for the digits from ten-thousands down to units.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ScoreLerp : MonoBehaviour {

    
    public struct ScoreInfo
    {
        public float ftDestNum;
        public bool bReset;
    }
    
    /// <summary>
    /// 当前的数字
    /// </summary>
    float m_ftCurNum = 0;
    
    /// <summary>
    /// 需要lerp到的数字
    /// </summary>
    float m_ftDestNum = 0;

    /// <summary>
    /// 放图片用的
    /// </summary>
    public List<GameObject> m_NumList = new List<GameObject>();

    void Update()
    {
        // Each frame moves deltaTime times 5 of the remaining gap. This eases out and approaches
        // the target without reaching it exactly.
        m_ftCurNum = Mathf.Lerp(m_ftCurNum, m_ftDestNum, Time.deltaTime * 5);
        Int32 lNum = (Int32)m_ftCurNum;

        Int32 iNum =  lNum / 10000;
        // For a value that is not negative, only this digit can exceed 9, and from 100000 upward
        // it shows 0. Example: 12345 gives the digits 1, 2, 3, 4 and 5. m_NumList needs at least
        // five entries.
        if (iNum <= 9)
        {
            m_NumList[0].GetComponent<UISprite>().spriteName = string.Format("num-{0}",iNum);
        }
        else
        {
            m_NumList[0].GetComponent<UISprite>().spriteName = string.Format("num-{0}", 0);
        }

        lNum = lNum % 10000;
        iNum = lNum / 1000;
        if (iNum <= 9)
        {
            m_NumList[1].GetComponent<UISprite>().spriteName = string.Format("num-{0}", iNum);
        }
        else
        {
            m_NumList[1].GetComponent<UISprite>().spriteName = string.Format("num-{0}", 0);
        }

        lNum = lNum % 1000;
        iNum = lNum / 100;
        if (iNum <= 9)
        {
            m_NumList[2].GetComponent<UISprite>().spriteName = string.Format("num-{0}", iNum);
        }
        else
        {
            m_NumList[2].GetComponent<UISprite>().spriteName = string.Format("num-{0}", 0);
        }

        lNum = lNum % 100;
        iNum = lNum / 10;
        if (iNum <= 9)
        {
            m_NumList[3].GetComponent<UISprite>().spriteName = string.Format("num-{0}", iNum);
        }
        else
        {
            m_NumList[3].GetComponent<UISprite>().spriteName = string.Format("num-{0}", 0);
        }

        lNum = lNum % 10;
        iNum = lNum / 1;
        if (iNum <= 9)
        {
            m_NumList[4].GetComponent<UISprite>().spriteName = string.Format("num-{0}", iNum);
        }
        else
        {
            m_NumList[4].GetComponent<UISprite>().spriteName = string.Format("num-{0}", 0);
        }
    }

    void SetDestNum(ScoreInfo info)
    {   
        if (info.bReset)
        {
            m_ftCurNum = 0;
            // A reset sets every listed sprite to 0 at once, so the count visibly starts from
            // zero.
            for (int i = 0; i < m_NumList.Count; i++)
            {
                m_NumList[i].GetComponent<UISprite>().spriteName = string.Format("num-{0}", 0);
            }
        }

        // The extra 0.5 lets the truncated value reach the target. Heading for 300.5, the display
        // shows 300 once the current value passes 300; a target of exactly 300 would be approached
        // but never reached.
        m_ftDestNum = info.ftDestNum + 0.5f;
    }
}
