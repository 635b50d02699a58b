/*
 * One dialog box. Show sets its buttons for the cue type, stores two callbacks and a packet, and
 * sets the text. Start wires okBtn, okBtnMid and groundBtn to "OK" and cancelBtn to "Cancel". Any
 * click runs the matching callback and then hides the dialog.
 */
using System;
using UnityEngine;

public class CueInfo : MonoBehaviour
{
    public UIButton okBtn;
    public UIButton okBtnMid;
    public UIButton cancelBtn;
    public UIButton groundBtn;
    public UILabel cueStr;
    public UILabel BtnStr1;
    public UILabel BtnStr2;
    public Animator animator;
    Action FunAc1;
    Action FunAc2;
    public NetPacket curNetPacket;
    void Start()
    {
        okBtn.SetClickEvent(ButtonEvent, "OK");   
        okBtnMid.SetClickEvent(ButtonEvent, "OK");
        cancelBtn.SetClickEvent(ButtonEvent, "Cancel");     
        groundBtn.SetClickEvent(ButtonEvent, "OK");
    }

    public void Show(string content, E_CueType type, Action Fun1,Action Fun2, string BtnName1, string BtnName2, NetPacket packet)
    {
        //先使用一次按钮状态
        if (type == E_CueType.TwoButton)
        {
            okBtn.gameObject.SetActive(true);
            cancelBtn.gameObject.SetActive(true);
            okBtnMid.gameObject.SetActive(false);
            groundBtn.enabled = false;
        }
        else if (type == E_CueType.OneButton)
        {
            okBtn.gameObject.SetActive(false);
            cancelBtn.gameObject.SetActive(false);
            okBtnMid.gameObject.SetActive(true);
            groundBtn.enabled = false;
        }
        else
        {
            // Any type other than TwoButton or OneButton shows no buttons and enables the
            // background button, so tapping anywhere acts as OK.
            okBtnMid.gameObject.SetActive(false);
            okBtn.gameObject.SetActive(false);
            cancelBtn.gameObject.SetActive(false);
            groundBtn.enabled = true;
        }
        curNetPacket = packet;
        FunAc1 = Fun1;
        FunAc2 = Fun2;
        cueStr.text = content;
		// An empty button name leaves the label text from the previous Show in place.
		if (BtnName1 != string.Empty)
        {
            BtnStr1.text = BtnName1;
        }
        if (BtnName2 != string.Empty)
        {
            BtnStr2.text = BtnName2;
        }
    }

    void ButtonEvent(object obj)
    {
        
        // Every tag other than "OK" runs FunAc2, a null callback is skipped, and the dialog is
        // deactivated in every case.
        if (obj.ToString() == "OK")
        {                        
            if (FunAc1 != null)
            {
                FunAc1();
            }
        }
        else
        {  
            if (FunAc2!=null)
            {
                FunAc2();
            }
        }
        gameObject.SetActive(false);
    }
}
