/*
 * One item slot in the exchange detail. SetAttireID shows an attire's icon, name and level marker,
 * and a click opens the try-on window dressed in that attire over the player's own eyes, mouth and
 * adornment.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using UnityEngine;

public class ExchangeDetail_Element : MonoBehaviour
{

    //制服图片
    public GameObject m_IconObj;

    //制服名称
    public GameObject m_NameLabel;

    //ID
    int m_nID = 0;

    //等级
    public List<GameObject> m_Lv_List = new List<GameObject>();

    void SetAttireID(int nID)
    {
        // Kept for OnClick; 0 means no item has been set, so clicks are ignored.
        m_nID = nID;

        // The icon arrives asynchronously, while the name and level are set at once.
        DownloadManager.GetInit().
            LoadTexture
            (nID,
            delegate(Texture pic)
            {
                m_IconObj.GetComponent<UITexture>().mainTexture = pic;
            }
            );

        AttireTle attireTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(nID);

        // An unknown attire leaves the name and level markers as they were.
        if (null != attireTle)
        {
            m_NameLabel.GetComponent<UILabel>().text = attireTle.strName;

            for (int i = 0; i < m_Lv_List.Count; i++)
            {
                // At most one marker is lit, at index nLv − 1. For example, nLv 3 lights the third
                // marker, and an nLv outside 1 to the list count lights none.
                if (i + 1 == attireTle.nLv)
                {
                    m_Lv_List[i].SetActive(true);
                }
                else
                {
                    m_Lv_List[i].SetActive(false);
                }
            }
        }
    }

    void OnClick()
    {
        if (0 == m_nID)
        {
            return;
        }

        // The VIP check applies only outside the editor. Below level 4, a confirm message is shown
        // and the try-on is skipped.
        if (Application.isEditor)
        {

        }
        else
        {
            if (Singleton<PlayerHelper>.InStance().mVipLev < 4)
            {
                Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage
                    ("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50358), SendMessageOptions.DontRequireReceiver);
                return;
            }
        }


        List<int> array = new List<int>();

        array.Add(m_nID);

        // Builds an avatar from this single attire, then copies the player's eyes, mouth and
        // adornment onto it.
        AvtData avtData = GameData.ConvertToAvtDataFromArray(array);

        avtData.nEye_ID = Singleton<PlayerHelper>.InStance().mEyes;
        avtData.nMouth_ID = Singleton<PlayerHelper>.InStance().mMouth;
        avtData.nTattoo_ID = Singleton<PlayerHelper>.InStance().mAdorn;

        Base.GetInit().GetWindow("Panel-TryOnWindow").SetActive(true);
        // Existing attire is removed before Reset and SetAttireID, so the preview starts from this
        // avatar alone.
        Base.GetInit().GetWindow("Panel-TryOnWindow").GetComponent<ClothingManager>().DeleteAttire(true);
        Base.GetInit().GetWindow("Panel-TryOnWindow").SendMessage("Reset", avtData, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-TryOnWindow").SendMessage("SetAttireID", m_nID, SendMessageOptions.DontRequireReceiver);
    }
}
