/*
 * Fills one message row from a LadiesTidings record. MessageCenter sends SetData for each visible
 * row. SetData splits the record's comma-separated param, then picks a heading and builds a body
 * from localized strings according to the record's type. It writes the heading, the body, and a
 * localized prefix plus the record's time into three UILabel components.
 */
using System;
using UnityEngine;

public class Message_Element : MonoBehaviour
{
    public GameObject m_Name_Label = null;
    public GameObject m_Info_Label = null;
    public GameObject m_Time_Label = null;

    LadiesTidings m_Data = new LadiesTidings();

    private void SetData(LadiesTidings data)
    {
        m_Data = data;

        // RemoveEmptyEntries drops empty fields, so an empty field between two commas shifts every
        // later field down one index.
        string[] split = data.param.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

        string strName = string.Empty;
        string strInfo = string.Empty;

        // A type outside the cases below leaves both the heading and the body empty.
        switch ((ETidingsType)m_Data.type)
        {
            case ETidingsType.ETIDINGS_TYPE_CHALLEAGE:
                strName = Singleton<LanguageHelper>.InStance().FindLanguage(50566);

                strInfo += string.Format("{0}", split[1]);
                strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50567);
                // The third field chooses the body suffix; values other than 0 or 1 add no suffix.
                int iMode = System.Convert.ToInt32(split[2]);
                if (iMode == 0)
                {
                    strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50568);
                }
                else if (iMode == 1)
                {
                    strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50569);
                }
                break;
            case ETidingsType.ETIDINGS_TYPE_SHOPSALE:
                strName = Singleton<LanguageHelper>.InStance().FindLanguage(50570);

                // The third field is an attire ID; if FindAttireTle finds nothing, the body stays
                // empty and only the heading shows.
                int iID_1 = System.Convert.ToInt32(split[2]);
                AttireTle attire_1 = Singleton<AttireTleHelper>.InStance().FindAttireTle(iID_1);
                if (attire_1 != null)
                {
                    // The body reads: second field, a localized word, fourth field, another
                    // localized word, then the attire name.
                    strInfo = string.Format("{0}", split[1]);
                    strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50571);
                    strInfo += string.Format("{0}", split[3]);
                    strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50572);
                    strInfo += string.Format("{0}", attire_1.strName);
                }
                break;
            case ETidingsType.ETIDINGS_TYPE_BEAUTY:
                strName = Singleton<LanguageHelper>.InStance().FindLanguage(50573);

                // The first field is shown one higher than stored, so a stored 0 displays as 1.
                int iMissionID_1 = System.Convert.ToInt32(split[0]);
                ++iMissionID_1;
                strInfo = Singleton<LanguageHelper>.InStance().FindLanguage(50574);
                strInfo += string.Format("{0}", iMissionID_1);
                strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50575);
                break;
            case ETidingsType.ETIDINGS_TYPE_COMPETITION:
                strName = Singleton<LanguageHelper>.InStance().FindLanguage(50576);

                // As in the case above, the first field is shown plus one; the attire part is
                // appended only when the ID in the third field resolves.
                int iMissionID_2 = System.Convert.ToInt32(split[0]);
                ++iMissionID_2;
                strInfo = Singleton<LanguageHelper>.InStance().FindLanguage(50577);
                strInfo += string.Format("{0}", iMissionID_2);
                strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50578);
                int iID_2 = System.Convert.ToInt32(split[2]);
                AttireTle attire_2 = Singleton<AttireTleHelper>.InStance().FindAttireTle(iID_2);
                if (attire_2 != null)
                {
                    strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50579);
                    strInfo += string.Format("{0}", attire_2.strName);
                }
                break;
            case ETidingsType.ETIDINGS_TYPE_FLASHING:
                strName = Singleton<LanguageHelper>.InStance().FindLanguage(50580);

                int iMissionID_4 = System.Convert.ToInt32(split[0]);
                ++iMissionID_4;
                strInfo = Singleton<LanguageHelper>.InStance().FindLanguage(50581);
                strInfo += string.Format("{0}", iMissionID_4);
                strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50582);
                // The third field is shown as a plain number between two localized strings.
                int iMode_4 = System.Convert.ToInt32(split[2]);
                strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50583);
                strInfo += string.Format("{0}", iMode_4);
                strInfo += Singleton<LanguageHelper>.InStance().FindLanguage(50584);
                break;
            case ETidingsType.ETIDINGS_TYPE_SYSTEM:
                strName = Singleton<LanguageHelper>.InStance().FindLanguage(50585);

                // System messages show the first field verbatim; any text after a comma is cut off
                // by the split.
                strInfo = split[0];
                break;
        }


        m_Name_Label.GetComponent<UILabel>().text = strName;
        m_Info_Label.GetComponent<UILabel>().text = strInfo;

        // The time label is a localized prefix followed by the record's time in its default string
        // form.
        m_Time_Label.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50586);
        m_Time_Label.GetComponent<UILabel>().text += string.Format("{0}", m_Data.time);
    }

    void SelectOne()
    {
    }
}
