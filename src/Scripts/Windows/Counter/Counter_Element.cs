/*
 * Shows one item in the counter panel: SetData loads the icon and name from the item's GetHLex
 * value, and a click closes the counter panel, the shop panel and the shop scene, then opens the
 * clothing list reset to AVTMAX.
 */
using UnityEngine;

public class Counter_Element : MonoBehaviour
{
    public int m_nIndex;
    public GameObject m_Label_Tip;
    public GameObject m_Label_Name;
    public GameObject m_Icon_Obj;

    /// <summary>
    /// Found by the GameData tag on the first SetData and cached for later calls.
    /// </summary>
    GameObject m_GameData = null;
    // Use this for initialization
    void Start()
    {
        m_Label_Tip.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50077);
    }

    void SetData(ItemDesc item)
    {
        if (null == m_GameData)
        {
            m_GameData = GameObject.FindWithTag("GameData");
        }

        if (item.GetHLex() > 0)
        {
            DownloadManager.GetInit().LoadTexture(item.GetHLex(),
            delegate (Texture pic)
            {
                m_Icon_Obj.GetComponent<UITexture>().mainTexture = pic;
            });
        }
        else
        {
            // A value of zero or less clears the icon, so a reused slot does not keep its previous
            // picture.
            m_Icon_Obj.GetComponent<UITexture>().mainTexture = null;
        }

        // The name lookup runs even for a non-positive value; a miss leaves the name empty.
        AttireTle attire = Singleton<AttireTleHelper>.InStance().FindAttireTle(item.GetHLex());
        if (attire != null)
        {
            m_Label_Name.GetComponent<UILabel>().text = attire.strName;
        }
        else
        {
            m_Label_Name.GetComponent<UILabel>().text = string.Empty;
        }
    }

    void OnClick()
    {
        Base.GetInit().GetWindow("Panel-Counter").SetActive(false);
        Base.GetInit().GetWindow("Panel-AinShop").SetActive(false);
        Base.GetInit().GetScene("AinShop-Scene").SetActive(false);

        Base.GetInit().GetWindow("Panel-ClothingList").SetActive(true);
        Base.GetInit().GetWindow("Panel-ClothingList").SendMessage("Reset", AttireTle.EAvtPart.AVTMAX, SendMessageOptions.DontRequireReceiver);
    }
}
