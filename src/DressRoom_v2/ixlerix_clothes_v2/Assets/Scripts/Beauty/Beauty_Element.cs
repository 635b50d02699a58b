/*
 * Shows one beauty option as an icon and a name, and on selection stores its ID in the player's
 * matching face slot. SetBeautyData fills the view, and SelectOne later reads that same stored
 * data. After storing the ID, SelectOne asks the beauty background window to show the face detail.
 */
using UnityEngine;

public class Beauty_Element : MonoBehaviour
{
    public GameObject m_IconObj;
    public GameObject m_NameObj;
    Beauty_Info m_Data = new Beauty_Info();

    /// <summary>
    /// The sprite name is a prefix chosen by type plus the ID: for example, type 1 with ID 3 gives
    /// "mouth-3". A type other than 0, 1 or 2 leaves the icon unchanged but still sets the name.
    /// </summary>
    void SetBeautyData(Beauty_Info data)
    {
        m_Data = data;
        if (m_Data.nType == 0)
        {
            m_IconObj.GetComponent<UISprite>().spriteName = string.Format("eye-{0}",m_Data.nID);
        }
        else if (m_Data.nType == 1)
        {
            m_IconObj.GetComponent<UISprite>().spriteName = string.Format("mouth-{0}",m_Data.nID);
        }
        else if (m_Data.nType == 2)
        {
            m_IconObj.GetComponent<UISprite>().spriteName = string.Format("tattoo-{0}",m_Data.nID);
        }

        m_NameObj.GetComponent<UILabel>().text = m_Data.strName;
    }

    /// <summary>
    /// Type 0 writes mEyes, 1 writes mMouth and 2 writes mAdorn. Any other type writes no slot but
    /// still sends ShowFaceDetail.
    /// </summary>
    void SelectOne()
    {
        switch (m_Data.nType)
        {
            case 0:
                Singleton<PlayerHelper>.InStance().mEyes = m_Data.nID;
                break;
            case 1:
                Singleton<PlayerHelper>.InStance().mMouth = m_Data.nID;
                break;
            case 2:
                Singleton<PlayerHelper>.InStance().mAdorn = m_Data.nID;
                break;
            default:
                break;
        }

        Base.GetInit().GetWindow("Panel-Beauty-BG").SendMessage("ShowFaceDetail", true, SendMessageOptions.DontRequireReceiver);
    }
}
