/*
 * Shows one slot of another player's counter. An item ID of 0 means the slot is empty, so its icon
 * is cleared. Any other ID starts a texture load through DownloadManager, and the icon is assigned
 * only when the callback delivers the texture. The price label is written immediately in both
 * cases, as the number followed by the localized gem text.
 */
using UnityEngine;

public class OtherPlayerCounter_Element : MonoBehaviour
{
    public GameObject m_Icon_Obj = null;
    public GameObject m_Price_Obj = null;

    private void SetData(CheckWindow.AttireInfo info)
    {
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

        // Written even for an empty slot, so a cleared slot shows price 0 followed by the gem
        // text.
        m_Price_Obj.GetComponent<UILabel>().text = string.Format("{0}", info.nPrice);
        m_Price_Obj.GetComponent<UILabel>().text += Singleton<LanguageHelper>.InStance().FindLanguage(LanguageHelper.eCommon.OtherPlayerCounter_Gem);
    }
}
