/*
 * Shows one prize item in a preview slot. SetData hides all five icons, then turns on the single
 * icon that matches the item type and fills the name label. Material and attire names come from
 * their tables, keyed by the item's GetHLex value; the same value keys a texture load whose result
 * arrives in a callback. Money, gem and power items use fixed text instead.
 */
using UnityEngine;

public class PrizePreview_Element : MonoBehaviour
{
    public GameObject   m_Icon_Gold;
    public GameObject   m_Icon_Gem;
    public GameObject   m_Icon_Material;
    public GameObject   m_Icon_Attire;
    public GameObject   m_Icon_Power;
    public GameObject   m_Label_Name;

    private ItemDesc m_Data = new ItemDesc();
    public void SetData(ItemDesc data)
    {
        // Every icon is hidden first, so a reused slot never keeps the icon of its previous item.
        m_Data = data;
        m_Icon_Gold.SetActive(false);
        m_Icon_Gem.SetActive(false);
        m_Icon_Material.SetActive(false);
        m_Icon_Attire.SetActive(false);
        m_Icon_Power.SetActive(false);

        string m_Name = string.Empty;

        switch ((EGameItemType)m_Data.type)
        {
            case EGameItemType.EITEM_TYPE_MONEY:
                m_Name = LanguageHelper.InStance().FindLanguage(50227);
                m_Icon_Gold.SetActive(true);
                break;
            case EGameItemType.EITEM_TYPE_GEM:
                m_Name = LanguageHelper.InStance().FindLanguage(50228);
                m_Icon_Gem.SetActive(true);
                break;
            case EGameItemType.EITEM_TYPE_MATERIAL:
                {
                    MaterialTle temp = MaterialTleHelper.InStance().FindMaterialTle(m_Data.GetHLex());
                    // If no table entry is found, the name stays empty, but the icon is still
                    // shown and the texture still loads.
                    if (null != temp)
                    {
                        m_Name = temp.strName;                        
                    }
                    m_Icon_Material.SetActive(true);
                    // The texture is assigned inside the callback when DownloadManager delivers
                    // it, not at this line.
                    DownloadManager.GetInit().LoadTexture(m_Data.GetHLex(), pic => { m_Icon_Material.GetComponent<UITexture>().mainTexture = pic; });
                }
                break;
            case EGameItemType.EITEM_TYPE_ATTIRE:
                {
                    AttireTle temp = AttireTleHelper.InStance().FindAttireTle(m_Data.GetHLex());
                    if (null != temp)
                    {
                        m_Name = temp.strName;
                    }
                    m_Icon_Attire.SetActive(true);
                    DownloadManager.GetInit().LoadTexture(m_Data.GetHLex(), pic => { m_Icon_Attire.GetComponent<UITexture>().mainTexture = pic; });
                }
                break;
            case EGameItemType.EITEM_TYPE_POWER:
                {
                    m_Icon_Power.SetActive(true);
                    m_Name = "体力";
                }
                break;
            // An unknown type shows no icon and an empty name.
            default:
                break;
        }
        m_Label_Name.GetComponent<UILabel>().text = m_Name;
    }

}
