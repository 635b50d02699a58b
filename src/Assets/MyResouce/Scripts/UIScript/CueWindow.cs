/*
 * Static access point for the single cue dialog, registered in Awake. Open fills and shows the
 * dialog and closes the small loading indicator only when the dialog is inactive. Otherwise it
 * returns the current CueInfo unchanged, so a request made while a dialog is open is dropped.
 */
using System;
using UnityEngine;

public class CueWindow : MonoBehaviour
{
    public GameObject cueObj;
    public CueInfo cueif;

    static CueWindow pInit = null;
    void Awake()
    {
        pInit = this;
    }

    /// <summary>
    /// 克隆单态
    /// </summary>
    /// <returns></returns>
    public static CueWindow GetInit()
    {
        // Returns null until a CueWindow has run Awake.
        return pInit;
    }

    public  CueInfo Open(string content, E_CueType type = E_CueType.OneButton,
        Action Fun1 = null, Action Fun2 = null, string BtnName1 = "确定", string BtnName2 = "取消", NetPacket packet = null)
    {
        if (!cueObj.activeSelf)
        {
            cueObj.SetActive(true);
            cueif = cueObj.GetComponent<CueInfo>();
            cueif.Show(content, type, Fun1, Fun2, BtnName1, BtnName2, packet);
            SmallLoading.GetInit().Close(E_CloseType.Small);
        }
        return cueif;
    }

    public CueInfo GetCurrentCue()
    {
        return cueif;
    }
}
