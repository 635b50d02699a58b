/*
 * Fills a suit detail popup. Start sets the static localized labels. Reset takes a SuitHornor and
 * shows one required-attire element for each ID in ctx, passing each ID on through a SetAttireID
 * message. It then describes the reward given by type, p1 and p2 and shows the matching icon.
 * Every reward icon and level marker is hidden before the switch, so nothing from an earlier Reset
 * stays visible.
 */
using UnityEngine;
using System.Collections.Generic;

public class SuitDetailWindow : MonoBehaviour {

    public GameObject m_Label_Title;
    public GameObject m_Label_Close;
    public GameObject m_Label_Tip_0;
    public GameObject m_Label_Tip_1;

    public GameObject m_Icon_Gold;
    public GameObject m_Icon_Gem;
    public GameObject m_Icon_Material;
    public GameObject m_Icon_Attire;

    public GameObject m_Label_Info;
    /// <summary>
    /// Holds a default instance until Reset replaces it with the data passed in.
    /// </summary>
    private SuitHornor m_Data = new SuitHornor();

	public List<GameObject> m_Require_List = new List<GameObject>();
	public List<GameObject> m_Lv_List = new List<GameObject>();


	void Start () {


        m_Label_Title.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50247);
        m_Label_Close.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50248);
        m_Label_Tip_0.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50249);
        m_Label_Tip_1.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50250);
	}

    void Reset(SuitHornor data)
    {
        m_Data = data;

        // Slots beyond ctx.Count are hidden, and ctx entries beyond the number of slots are not
        // shown.
        for (int k = 0; k < m_Require_List.Count; k++)
        {
            if(k >= m_Data.ctx.Count)
            {
                m_Require_List[k].SetActive(false);
            }else{

                m_Require_List[k].SetActive(true);
                m_Require_List[k].SendMessage("SetAttireID", m_Data.ctx[k], SendMessageOptions.DontRequireReceiver);
            }
        }


        // An unrecognised type leaves all four icons hidden and the info label empty.
        m_Icon_Gold.SetActive(false);
        m_Icon_Gem.SetActive(false);
        m_Icon_Material.SetActive(false);
        m_Icon_Attire.SetActive(false);

        for (int j = 0; j < m_Lv_List.Count; j++)
        {
            m_Lv_List[j].SetActive(false);
        }

        string itemInfo = string.Empty;

        switch ((EGameItemType)(m_Data.type))
        {
            case EGameItemType.EITEM_TYPE_MONEY:
                // For money and gems, p1 is the amount shown in front of the unit text.
                itemInfo = string.Format("{0} {1}", m_Data.p1, LanguageHelper.InStance().FindLanguage(50251));
                m_Icon_Gold.SetActive(true);
                break;
            case EGameItemType.EITEM_TYPE_GEM:
                itemInfo = string.Format("{0} {1}", m_Data.p1, LanguageHelper.InStance().FindLanguage(50252));
                m_Icon_Gem.SetActive(true);
                break;
            case EGameItemType.EITEM_TYPE_MATERIAL:
                {
                    // For materials, p1 is both the table ID and the texture ID, and p2 is the
                    // quantity; with no table entry the text stays empty but the icon still shows
                    // and loads.
                    MaterialTle meterial = MaterialTleHelper.InStance().FindMaterialTle(m_Data.p1);
                    if (meterial != null)
                    {
                        itemInfo = string.Format("{0} {1} {2}", meterial.strName, m_Data.p2, LanguageHelper.InStance().FindLanguage(50253));
                    }
                    m_Icon_Material.SetActive(true);
                    DownloadManager.GetInit().LoadTexture(m_Data.p1, (UnityEngine.Texture pic) =>
                    {
                        m_Icon_Material.GetComponent<UITexture>().mainTexture = pic;
                    });
                    break;
                }
            case EGameItemType.EITEM_TYPE_ATTIRE:
                {
                    // Attire works like materials, with p1 as the ID and p2 as the count, and it
                    // also lights the 1-based level marker.
                    AttireTle attire = AttireTleHelper.InStance().FindAttireTle(m_Data.p1);
                    if (attire != null)
                    {
                        itemInfo = string.Format("{0} {1} {2}", attire.strName, m_Data.p2, LanguageHelper.InStance().FindLanguage(50254));
                        for (int til = 0; til < m_Lv_List.Count; til++)
                        {
                            if ((uint)(til + 1) == attire.nLv)
                            {
                                m_Lv_List[til].SetActive(true);
                            }
                            else
                            {
                                m_Lv_List[til].SetActive(false);
                            }
                        }
                    }
                    m_Icon_Attire.SetActive(true);
                    DownloadManager.GetInit().LoadTexture(m_Data.p1, (UnityEngine.Texture pic) =>
                    {
                        m_Icon_Attire.GetComponent<UITexture>().mainTexture = pic;
                    });
                    break;
                }
                
            default:
                break;
        }
        m_Label_Info.GetComponent<UILabel>().text = itemInfo;
       
    }
}
