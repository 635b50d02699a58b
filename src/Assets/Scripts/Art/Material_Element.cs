/*
 * Fills one material depot row and opens the material info panel for it. SetMaterialData, sent by
 * the depot window, keeps the asset and shows its icon, name, description and owned count.
 * SelectOne, triggered through Material_Element_Event, opens the info panel with SetMaterialID_1,
 * which marks the depot as the source.
 */
using UnityEngine;

public class Material_Element : MonoBehaviour {

    public GameObject m_IconObj;
    public GameObject m_NameObj;
    public GameObject m_Label_Desc;
    public GameObject m_NumObj;

    // ========
    private LadiesAsset m_Data = new LadiesAsset();

    void SetMaterialData(LadiesAsset data)
    {
        m_Data = data;
        DownloadManager.GetInit().LoadTexture(data.id, (Texture pic) =>
        {
            m_IconObj.GetComponent<UITexture>().mainTexture = pic;
        });

        MaterialTle curData = Singleton<MaterialTleHelper>.InStance().FindMaterialTle(m_Data.id);
        // Without a table entry, the name and description are blank and the count shows 0, using
        // language entry 50558 instead of 50559.
        if (curData == null)
        {
            m_NameObj.GetComponent<UILabel>().text = string.Empty;            
            m_NumObj.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50558);
            m_NumObj.GetComponent<UILabel>().text += string.Format("0");
            m_Label_Desc.GetComponent<UILabel>().text = string.Empty;
        }
        else
        {
            m_NameObj.GetComponent<UILabel>().text = curData.strName;
            m_NumObj.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50559);
            m_NumObj.GetComponent<UILabel>().text += string.Format("{0}", m_Data.num);
            m_Label_Desc.GetComponent<UILabel>().text = curData.nDesc;
        }
    }

    void SelectOne()
    {
        Base.GetInit().GetWindow("Panel-MaterialInfo").SetActive(true);
        Base.GetInit().GetWindow("Panel-MaterialInfo").SendMessage("SetMaterialID_1", m_Data.id, SendMessageOptions.DontRequireReceiver);
    }
}
