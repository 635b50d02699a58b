/*
 * Fills one reward slot with an icon and a text label from an ItemDesc. SetData first blanks the
 * label, clears both texture icons and hides all five icons. The item type then picks which icon
 * to show and how the label reads. Money, gem and power use a language-table caption followed by
 * GetHLex. Material and attire look up a template by GetHLex, show its name with GetLLex and load
 * the icon texture through a callback.
 */
using UnityEngine;

public class Item_Element : MonoBehaviour
{
    //-----------------------------------------
    //服饰图标
    public GameObject m_Icon_Attire;
    //万能材料
    public GameObject m_Icon_Material;
    //体力
    public GameObject m_Icon_Power;
    //金币
    public GameObject m_Icon_Money;
    //钻石
    public GameObject m_Icon_Gem;
    //---------------------------------------
    //服饰名/材料名/钻石名/金币/体力
    public GameObject m_Label_Name;
    //---------------------------------------
    //数据
    ItemDesc m_Data = new ItemDesc();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
    }

    public void SetData(ItemDesc item)
    {
        //------------------------------------
        m_Data = item;
        //------------------------------------
        m_Label_Name.GetComponent<UILabel>().text = string.Empty;
        // Textures are cleared so a reused slot does not keep showing a previous item's picture
        // while a new one loads.
        m_Icon_Attire.GetComponent<UITexture>().mainTexture = null;
        m_Icon_Attire.SetActive(false);
        m_Icon_Material.GetComponent<UITexture>().mainTexture = null;
        m_Icon_Material.SetActive(false);
        m_Icon_Power.SetActive(false);
        m_Icon_Money.SetActive(false);
        m_Icon_Gem.SetActive(false);

        // Types not handled below leave the slot with no icon and an empty label.
        switch ((EGameItemType)m_Data.type)
        {
            case EGameItemType.EITEM_TYPE_MONEY:
                {
                    m_Icon_Money.SetActive(true);
                    m_Label_Name.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50117);
                    // Caption and amount are joined with no separator, so the language text must
                    // carry any spacing or punctuation.
                    m_Label_Name.GetComponent<UILabel>().text += string.Format("{0}", m_Data.GetHLex());
                }
                break;
            case EGameItemType.EITEM_TYPE_GEM:
                {
                    m_Icon_Gem.SetActive(true);
                    m_Label_Name.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50118);
                    m_Label_Name.GetComponent<UILabel>().text += string.Format("{0}", m_Data.GetHLex());
                }
                break;
            case EGameItemType.EITEM_TYPE_MATERIAL:
                {
                    // If no material template matches, the slot stays blank, because the label and
                    // icons were already cleared above.
                    MaterialTle tempMaterialTle = Singleton<MaterialTleHelper>.InStance().FindMaterialTle(m_Data.GetHLex());
                    if (tempMaterialTle != null)
                    {
                        // The label reads name, an asterisk and GetLLex: a template named Silk
                        // with GetLLex 3 gives Silk*3.
                        m_Label_Name.GetComponent<UILabel>().text = string.Format("{0}*{1}", tempMaterialTle.strName, m_Data.GetLLex());
                        m_Icon_Material.SetActive(true);
                        // The callback sets the texture whenever the loader delivers it. The icon
                        // is already active, so it shows empty until then.
                        DownloadManager.GetInit().LoadTexture(tempMaterialTle.nID, delegate(Texture pic)
                        {
                            m_Icon_Material.GetComponent<UITexture>().mainTexture = pic;
                        });
                    }
                }
                break;
            case EGameItemType.EITEM_TYPE_ATTIRE:
                {
                    AttireTle tempAttireTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(m_Data.GetHLex());

                    if (tempAttireTle != null)
                    {
                        m_Label_Name.GetComponent<UILabel>().text = string.Format("{0}*{1}", tempAttireTle.strName, m_Data.GetLLex());
                        m_Icon_Attire.SetActive(true);
                        // Attire icons are keyed by the template's nItemID, while materials above
                        // use nID.
                        DownloadManager.GetInit().LoadTexture(tempAttireTle.nItemID, delegate(Texture pic)
                        {
                            m_Icon_Attire.GetComponent<UITexture>().mainTexture = pic;
                        });
                    }
                }
                break;
            case EGameItemType.EITEM_TYPE_POWER:
                {
                    m_Icon_Power.SetActive(true);
                    m_Label_Name.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50119);
                    m_Label_Name.GetComponent<UILabel>().text += string.Format("{0}", m_Data.GetHLex());
                }
                break;
            default:
                break;
        }
    }

}
