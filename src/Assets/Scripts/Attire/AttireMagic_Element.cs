/*
 * Shows one attire entry: a name, a level marker and up to two clothing images, front and back,
 * scaled to fit a box and centred on an attach point. SetData records the ID, sends
 * LoadClothingRes to this GameObject and fills the labels; SetClothingResource builds the images
 * from the two prefabs and offsets it is given; SetIconToNull clears everything. The stored ID is
 * what OnClick later hands to the try-on window, and a zero ID makes a click do nothing. m_bTryOn
 * picks the tip text in Start and gates clicks.
 */
using UnityEngine;
using System.Collections.Generic;


public class AttireMagic_Element : MonoBehaviour
{
    /// <summary>
    /// Front and back image instances are kept so that each reload or clear can destroy them before
    /// anything new is made.
    /// </summary>
    private GameObject m_Clothing_Obj_Front = null;//挂载上的衣服1
    private GameObject m_Clothing_Obj_Back = null;//挂载上的衣服2

    /// <summary>
    /// Parent of the spawned images and the centre of the fitted box.
    /// </summary>
    public  GameObject m_Attire_Point = null;
    /// <summary>
    /// Target box size in the same units as the clothing offsets; images only shrink to fit it and
    /// are never enlarged.
    /// </summary>
    public float m_ftWidth = 200;
    public float m_ftHeight = 200;

    public GameObject m_Name_Label = null;
    public List<GameObject> m_Lv_List = new List<GameObject>();
    public GameObject m_Label_Tip = null;
    public bool m_bTryOn = true;

    /// <summary>
    /// Zero means nothing is shown; OnClick ignores clicks in that state.
    /// </summary>
    private int m_nAttireID = 0;
    // Use this for initialization
    void Start()
    {
        if(m_bTryOn)
        {
            m_Label_Tip.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50359);
        }
        else
        {
            m_Label_Tip.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50360);
        }
    }
    private void SetData(int nID)
    {
        m_nAttireID = nID;
        // Sent with DontRequireReceiver, so if no component on this GameObject handles
        // LoadClothingRes nothing is loaded and no error is raised.
        SendMessage("LoadClothingRes", nID, SendMessageOptions.DontRequireReceiver);

        AttireTle pTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(nID);
        m_Name_Label.GetComponent<UILabel>().text = pTle.strName;

        // Only the marker at index nLv - 1 is shown; level 3 lights index 2, and a level of 0 or
        // past the list lights none.
        for (int i = 0; i < m_Lv_List.Count; i++)
        {
            if (i + 1 == pTle.nLv)
            {
                m_Lv_List[i].SetActive(true);
            }
            else
            {
                m_Lv_List[i].SetActive(false);
            }            
        }
    }
    private void SetIconToNull()
    {
        if (null != m_Clothing_Obj_Front)
            {
                Destroy(m_Clothing_Obj_Front);
                m_Clothing_Obj_Front = null;
            }
        if (null != m_Clothing_Obj_Back)
            {
                Destroy(m_Clothing_Obj_Back);
                m_Clothing_Obj_Back = null;
            }
        m_Name_Label.GetComponent<UILabel>().text = string.Empty;
        for (int i = 0; i < m_Lv_List.Count; i++)
        {
            m_Lv_List[i].SetActive(false);
        }
        
        m_nAttireID = 0;
    }
    private void SetClothingResource(ClothingResInfo info)
    {
        // Old images are destroyed first, so repeated loads never stack copies.
        if (null != m_Clothing_Obj_Front)
        {
            //加载完成后销毁
            Destroy(m_Clothing_Obj_Front);
            m_Clothing_Obj_Front = null;
        }
        if (null != m_Clothing_Obj_Back)
        {
            //加载完成后销毁
            Destroy(m_Clothing_Obj_Back);
            m_Clothing_Obj_Back = null;
        }
        Object pPic_Front = info.prefab_0;
        Object pPic_Back = info.prefab_1;
        ClothingOffset pOffset_Front = info.offset_0;
        ClothingOffset pOffset_Back = info.offset_1;
        float ftRate = 1.0f;
        // Builds the bounding box of both parts; a part whose width or height is not positive adds
        // nothing to it.
        int MinX = int.MaxValue;
        int MinY = int.MaxValue;
        int MaxX = 0;
        int MaxY = 0;
        int nWidth = 0;
        int nHeight = 0;
        if (pOffset_Front.nWidth > 0 && pOffset_Front.nHeight > 0)
        {
            if (MinX > pOffset_Front.nLeft) MinX = pOffset_Front.nLeft;
            if (MinY > pOffset_Front.nTop) MinY = pOffset_Front.nTop;
            if (MaxX < pOffset_Front.nLeft + pOffset_Front.nWidth) MaxX = pOffset_Front.nLeft + pOffset_Front.nWidth;
            if (MaxY < pOffset_Front.nTop + pOffset_Front.nHeight) MaxY = pOffset_Front.nTop + pOffset_Front.nHeight;
        }

        if (pOffset_Back.nWidth > 0 && pOffset_Back.nHeight > 0)
        {
            if (MinX > pOffset_Back.nLeft) MinX = pOffset_Back.nLeft;
            if (MinY > pOffset_Back.nTop) MinY = pOffset_Back.nTop;
            if (MaxX < pOffset_Back.nLeft + pOffset_Back.nWidth) MaxX = pOffset_Back.nLeft + pOffset_Back.nWidth;
            if (MaxY < pOffset_Back.nTop + pOffset_Back.nHeight) MaxY = pOffset_Back.nTop + pOffset_Back.nHeight;
        }
        nWidth = (int)MaxX - MinX;
        nHeight = (int)MaxY - MinY;

        // ftRate starts at 1 and can only fall, to the tighter of the width and height ratios.
        // Example: front at 0,0 sized 400x300 and back at 100,50 sized 200x100 give a 400x300 box;
        // 200/400 = 0.5 is taken, and 200/300 does not beat it, so ftRate stays 0.5.
        if (nWidth > (int)m_ftWidth && ftRate > m_ftWidth / nWidth)
        {
            ftRate = m_ftWidth / nWidth;
        }
        if (nHeight > (int)m_ftHeight && ftRate > m_ftHeight / nHeight)
        {
            ftRate = m_ftHeight / nHeight;
        }
        // Moves from the attach point to the top-left corner of the scaled box so the box is
        // centred on it; in the example that is 100 scaled units left and 75 up, each times the
        // constant.
        Vector3 v = m_Attire_Point.transform.position;//0.001041667
        v.x -= nWidth * ftRate * 0.5f * 0.001041667f;
        v.y += nHeight * ftRate * 0.5f * 0.001041667f;

        if (null != pPic_Front)
        {
            Vector3 vDes = v;
            // Each part is placed by its offset from the box corner; offsets grow downward, hence
            // y is subtracted. The example's back part lands 50 right and 25 down in scaled units.
            vDes.x += (pOffset_Front.nLeft - MinX) * ftRate * 0.001041667f;
            vDes.y -= (pOffset_Front.nTop - MinY) * ftRate * 0.001041667f;
            // Created at its world position first; assigning transform.parent afterwards keeps
            // that world position.
            m_Clothing_Obj_Front = (GameObject)(Instantiate(pPic_Front, vDes, Quaternion.identity));
            // Display size uses the same ratio: 400x300 at 0.5 becomes 200x150, with the int cast
            // dropping fractions.
            m_Clothing_Obj_Front.GetComponent<UITexture>().width = (int)(pOffset_Front.nWidth * ftRate);
            m_Clothing_Obj_Front.GetComponent<UITexture>().height = (int)(pOffset_Front.nHeight * ftRate);
            m_Clothing_Obj_Front.transform.parent = m_Attire_Point.transform;
            
        }
        if (null != pPic_Back)
        {
            Vector3 vDes = v;
            vDes.x += (pOffset_Back.nLeft - MinX) * ftRate * 0.001041667f;
            vDes.y -= (pOffset_Back.nTop - MinY) * ftRate * 0.001041667f;
            m_Clothing_Obj_Back = (GameObject)(Instantiate(pPic_Back, vDes, Quaternion.identity));
            m_Clothing_Obj_Back.GetComponent<UITexture>().width = (int)(pOffset_Back.nWidth*ftRate);
            m_Clothing_Obj_Back.GetComponent<UITexture>().height = (int)(pOffset_Back.nHeight*ftRate);
            m_Clothing_Obj_Back.transform.parent = m_Attire_Point.transform;
        }
    }


    private void OnClick()
    {
        // Clicks only open a try-on when try-on is enabled and an attire is loaded.
        if(!m_bTryOn)
        {
            return;
        }
        if(m_nAttireID == 0)
        {
            return;
        }
        // In the editor the VIP check is skipped; on a device a VIP level under 4 shows a confirm
        // message and returns without opening the try-on.
        if(Application.isEditor)
        {
            
        }
        else
        {
            if(Singleton<PlayerHelper>.InStance().mVipLev < 4)
            {
                Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", Singleton<LanguageHelper>.InStance().FindLanguage(50358), SendMessageOptions.DontRequireReceiver);
                return;
            }
        }

        // Builds an avatar from this single attire ID, then copies in the player's current eyes,
        // mouth and tattoo so only the clothing differs.
        List<int> TempArray = new List<int>();
        TempArray.Add(m_nAttireID);
        AvtData avt = GameData.ConvertToAvtDataFromArray(TempArray);
        avt.nEye_ID = Singleton<PlayerHelper>.InStance().mEyes;
        avt.nMouth_ID = Singleton<PlayerHelper>.InStance().mMouth;
        avt.nTattoo_ID = Singleton<PlayerHelper>.InStance().mAdorn;
        // The window is activated first, its old attire is cleared, then it is reset with the new
        // avatar and finally given the attire ID.
        Base.GetInit().GetWindow("Panel-TryOnWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-TryOnWindow").GetComponent<ClothingManager>().DeleteAttire(true);
        Base.GetInit().GetWindow("Panel-TryOnWindow").SendMessage("Reset", avt, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-TryOnWindow").SendMessage("SetAttireID", m_nAttireID, SendMessageOptions.DontRequireReceiver);
    }
}
