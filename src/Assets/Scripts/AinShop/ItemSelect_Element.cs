/*
 * Shows one owned attire item as a row in ItemSelectWindow and lets the player raise or lower how
 * many of it are picked. SetData fills the icon, name, owned count, price and level marker, then
 * calls RefreshUI. RefreshUI reads the window's selection record for the item. NumAdd and
 * NumReduce change that record through the window and then refresh, so the window holds the
 * selection state.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemSelect_Element : MonoBehaviour
{
    //Window
    public ItemSelectWindow m_RootObj;
    //Element-Picture
    public GameObject m_IconObj;
    //Label-Name
    public UILabel m_Label_Name;
    //Label-Num
    public UILabel m_Label_Num;
    //Label-Price
    public GameObject m_Label_Price;
    //Label-SetNum
    public GameObject m_Label_SetNum;
    //SelectSign
    public GameObject m_SelectSign;

    //attire data
    private AttireTle m_TleData = new AttireTle();
    private AttireInst m_InstData = new AttireInst();

    //lv
    public List<GameObject> m_Lv_List = new List<GameObject>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetData(AttireTle data)
    {
        m_TleData = data;

        m_InstData = Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(m_TleData.nItemID);

        // The icon arrives through the loader's callback, so the texture may be set after SetData
        // has returned.
        DownloadManager.GetInit().LoadTexture(m_TleData.nItemID, delegate(Texture pic)
        {
            m_IconObj.GetComponent<UITexture>().mainTexture = pic;
        });

        m_Label_Name.text = m_TleData.strName;

        //Num
        m_Label_Num.text = "数量：";
        m_Label_Num.text += string.Format("{0}", m_InstData.nNum);

        //Price
        m_Label_Price.SetActive(false);
        m_Label_Price.GetComponent<UILabel>().text = string.Format("{0}", m_TleData.nPrice);
        m_Label_Price.GetComponent<UILabel>().text += "金币";

        //lv
        for (int i = 0; i < m_Lv_List.Count; i++)
        {
            // Level markers are one-based: level 2 lights only the second entry. A level outside
            // the list leaves all of them hidden.
            if (i + 1 == m_TleData.nLv)
            {
                m_Lv_List[i].SetActive(true);
            }
            else
            {
                m_Lv_List[i].SetActive(false);
            }
        }
        RefreshUI();
    }

    void RefreshUI()
    {
        ItemSelectWindow.ItemSelect tempData = m_RootObj.GetSelectData(m_TleData.nItemID);

        // A record with nID 0 is how the window reports that this item is not picked yet.
        if (tempData.nID == 0)
        {
            m_SelectSign.SetActive(false);
        }
        else
        {
            m_SelectSign.SetActive(true);
        }

        m_Label_SetNum.GetComponent<UILabel>().text = string.Format("{0}", tempData.nNum);
    }

    void SelectOn()
    {

    }

    void NumAdd()
    {
        ItemSelectWindow.ItemSelect tempData = m_RootObj.GetSelectData(m_TleData.nItemID);

        // Adds when the item is not picked yet, or when the picked count is below the owned nNum.
        // Owning 3 with 3 picked adds nothing.
        if (tempData.nID == 0)
        {
            m_RootObj.AddOne(m_TleData.nItemID);
        }
        else if (tempData.nNum < m_InstData.nNum)
        {
            m_RootObj.AddOne(m_TleData.nItemID);
        }

        RefreshUI();

    }

    void NumReduce()
    {
        ItemSelectWindow.ItemSelect tempData = m_RootObj.GetSelectData(m_TleData.nItemID);

        // With no record there is nothing to remove, so only the refresh below runs.
        if (tempData.nID == 0)
        {

        }
        else
        {
            m_RootObj.DeleteOne(m_TleData.nItemID, 1);
        }

        RefreshUI();
    }

}
