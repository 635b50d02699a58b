/*
 * Draws one shop sale slot and opens the clothing list for that slot when clicked. SetData shows
 * the icon and the price followed by a localised suffix, and ClearTexture blanks the icon. OnClick
 * hides the shop screens and opens Panel-ClothingList in type 1 mode with this slot's index.
 */
using UnityEngine;

public class Check_Element : MonoBehaviour
{
    public int m_nIndex;
    public GameObject m_Icon_Obj;
    public GameObject m_Price_Obj;

    private void SetData(CheckWindow.AttireInfo info)
    {
        // ID 0 marks an empty slot. Its icon is cleared instead of loaded, but the price is still
        // written.
        if (info.nID == 0)
        {
            m_Icon_Obj.GetComponent<UITexture>().mainTexture = null;
        }
        else
        {
            DownloadManager.GetInit().LoadTexture(info.nID, (Texture pic) =>
            {
                m_Icon_Obj.GetComponent<UITexture>().mainTexture = pic;
            });
        }
        // The number is written first and the localised suffix is appended. For example, a price
        // of 150 shows as "150" followed by the suffix text.
        m_Price_Obj.GetComponent<UILabel>().text = string.Format("{0}", info.nPrice);
        m_Price_Obj.GetComponent<UILabel>().text += Singleton<LanguageHelper>.InStance().FindLanguage((int)eLanguage.UI_CHECK_ELEMENT_PRICE);
    }
    private void ClearTexture()
    {
        m_Icon_Obj.GetComponent<UITexture>().mainTexture = null;
    }
    void OnClick()
    {
        Base.GetInit().GetWindow("Panel-Cover-Check").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-CheckWindow").SetActive(false);
        Base.GetInit().GetWindow("Panel-AinShop").SetActive(false);
        Base.GetInit().GetScene("AinShop-Scene").SetActive(false);
        // The static list mode is set before the list is activated and reset.
        ClothingList.m_nType = 1;
        Base.GetInit().GetWindow("Panel-ClothingList").SetActive(true);
        // The list is reset with AVTMAX as its part argument, and then told which sale slot it
        // will fill.
        Base.GetInit().GetWindow("Panel-ClothingList").SendMessage("Reset", AttireTle.EAvtPart.AVTMAX, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-ClothingList").SendMessage("SetCheckIndex", m_nIndex, SendMessageOptions.DontRequireReceiver);
    }
}
