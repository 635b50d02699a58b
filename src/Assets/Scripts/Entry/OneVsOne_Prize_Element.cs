/*
 * Shows one prize slot: a gem count, a clothing icon or an empty box, and a label chosen by
 * m_nIndex. OneVsOne_Prize fills it through SetGem and SetAttire messages. Clicking the slot opens
 * the try-on window with that item on the player's own eyes, mouth and adornment.
 */
using System.Collections.Generic;
using UnityEngine;

using Newtonsoft.Json.Linq;

public class OneVsOne_Prize_Element : MonoBehaviour
{
    #region 全局
    public GameObject m_Box_Obj;
    #endregion
    #region 信息
    public GameObject m_IconObj;
    public GameObject m_Label_Gem;
    public GameObject m_Icon_Gem;
    /// <summary>
    /// Attire id of this slot; 0 means no clothing, which shows the box and turns try-on into a
    /// no-op.
    /// </summary>
    int m_nAttireID = 0;
    #endregion
    #region index
    public GameObject m_Label_Index;
    /// <summary>
    /// Slot index set in the scene; only 3–10 get a label text, and any other value leaves the
    /// label empty.
    /// </summary>
    public int m_nIndex;
    #endregion

    #region 引擎事件
    void Start()
    {
        string strTemp = string.Empty;
        switch (m_nIndex)
        {
            case 3: strTemp = LanguageHelper.InStance().FindLanguage(50189); break;
            case 4: strTemp = LanguageHelper.InStance().FindLanguage(50190); break;
            case 5: strTemp = LanguageHelper.InStance().FindLanguage(50191); break;
            case 6: strTemp = LanguageHelper.InStance().FindLanguage(50192); break;
            case 7: strTemp = LanguageHelper.InStance().FindLanguage(50193); break;
            case 8: strTemp = LanguageHelper.InStance().FindLanguage(50194); break;
            case 9: strTemp = LanguageHelper.InStance().FindLanguage(50195); break;
            case 10: strTemp = LanguageHelper.InStance().FindLanguage(50196); break;
            default:
                break;
        }
        m_Label_Index.GetComponent<UILabel>().text = strTemp;
    }

    void Update()
    {
        
    }
    #endregion

    #region 内部
    void SetGem(int nNum)
    {
        // Zero or negative amounts hide the gem icon and clear the label; an amount of 5 shows
        // "×5".
        if (nNum <= 0)
        {
            m_Icon_Gem.SetActive(false);
            m_Label_Gem.GetComponent<UILabel>().text = string.Empty;
        }
        else
        {
            m_Icon_Gem.SetActive(true);
            m_Label_Gem.GetComponent<UILabel>().text = string.Format("×{0}", nNum);
        }
    }
    void SetAttire(int nID)
    {
        m_nAttireID = nID;
        // The texture arrives later in a callback, so the box state below is set before the icon
        // appears.
        DownloadManager.GetInit().LoadTexture(m_nAttireID,
            (Texture pic) =>
            {
                m_IconObj.GetComponent<UITexture>().mainTexture = pic;
            }
        );

        if (0 == m_nAttireID)
        {
            m_Box_Obj.SetActive(true);
        }
        else
        {
            m_Box_Obj.SetActive(false);
        }
    }
    void OnClick()
    {
        TryOn();
    }

    void TryOn()
    {
        if (0 == m_nAttireID)
        {
            return;
        }

        // Builds avatar data from this single item, then overlays the player's eyes, mouth and
        // adornment.
        List<int> arr = new List<int>();
        arr.Add(m_nAttireID);
        AvtData data = GameData.ConvertToAvtDataFromArray(arr);
        data.nEye_ID = PlayerHelper.InStance().mEyes;
        data.nMouth_ID = PlayerHelper.InStance().mMouth;
        data.nTattoo_ID = PlayerHelper.InStance().mAdorn;
        Base.GetInit().GetWindow("Panel-TryOnWindow").SetActive(true);
        // Clears the try-on window's current attire before Reset gives it the new data.
        Base.GetInit().GetWindow("Panel-TryOnWindow").GetComponent<ClothingManager>().DeleteAttire(true);
        Base.GetInit().GetWindow("Panel-TryOnWindow").SendMessage("Reset", data, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-TryOnWindow").SendMessage("SetAttireID", m_nAttireID, SendMessageOptions.DontRequireReceiver);
    }
    #endregion
}
