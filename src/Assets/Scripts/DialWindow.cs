/*
 * Runs a six-slot dial for exploring a business street. A single spin checks the player's power
 * against the street's cost and asks the server. It then caches the returned prizes and animates a
 * pointer onto the server's lucky slot, and ShowResult shows the prizes and the buttons once the
 * pointer stops. Reset must run first to store the street ID that both spin requests use. The
 * ten-spin path shows its prizes at once, with no animation.
 */
using UnityEngine;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


public class DialWindow : MonoBehaviour
{
	 public GameObject m_Title_Label;
    public GameObject m_Button_Exit;
    public GameObject m_Button_Roll_1;
    public GameObject m_Button_Roll_10;

    public List<GameObject> m_PointerList = new List<GameObject>();

  

    /// <summary>
    /// Index of the lit pointer, kept in 0–5 by UpdateRoll; it carries over between spins, so the
    /// next step count starts from here.
    /// </summary>
    private int m_nCurIndex = 0;
    /// <summary>
    /// Pointer steps still to take; zero means idle.
    /// </summary>
    private int m_nRollNum = 0;

    private float m_ftLastRollTime = -3600f;
    /// <summary>
    /// Delay between steps; each step adds 0.005 s, so the pointer slows toward the end.
    /// </summary>
    private float m_ftRollInterval = 0.1f;

    private int m_nStreetID;

    // Use this for initialization
    void Start()
    {
        m_Title_Label.GetComponent<UILabel>().text = LanguageHelper.InStance().FindLanguage(50492);
    }

    // Update is called once per frame
    void Update()
    {
        UpdateRoll();
    }

    void RollStart(int nLuck)
    {
        // Steps so the pointer lands on slot nLuck % 6 after two extra laps: from index 4 with
        // luck 2 this is 10 steps, and (4 + 10) % 6 = 2. With luck and index both in 0–5 the count
        // is 7 to 17.
        m_nRollNum = nLuck - m_nCurIndex + 12;
        // Setting the last step 0.4 s ahead holds the pointer still for 0.45 s before its first
        // move.
        m_ftLastRollTime = Time.time + 0.4f;
        m_ftRollInterval = 0.05f;
    }

    void UpdateRoll()
    {
        if (m_nRollNum > 0)
        {
            if( m_ftLastRollTime + m_ftRollInterval < Time.time )
            {
                m_ftLastRollTime = Time.time;
                m_ftRollInterval += 0.005f;
                m_nRollNum--;
                m_nCurIndex++;
                m_nCurIndex = m_nCurIndex % 6;

                if( m_nRollNum == 0 )
                {
                    // Prizes appear half a second after the pointer stops.
                    this.Invoke("ShowResult", 0.5f);
                }

                ShowPointer();
            }
        }
    }

    List<ItemDesc> m_Material_Cache = new List<ItemDesc>();

    void ShowResult()
    {
        for (int i = 0; i < m_Material_Cache.Count; i++)
        {
            GameData.ShowItemGet(m_Material_Cache[i]);
        }
        // Cleared so a later spin never shows these prizes again.
        m_Material_Cache.Clear();
        ShowButton();
    }

    void ShowPointer()
    {
        for( int i = 0; i < m_PointerList.Count; i++ )
        {
            // Only the entry at m_nCurIndex stays active; if the list is shorter than that index,
            // none is lit.
            if( i == m_nCurIndex )
            {
                m_PointerList[i].SetActive(true);
            }
            else
            {
                m_PointerList[i].SetActive(false);
            }
        }
    }

    void Reset(int nStreetID)
    {
        m_nStreetID = nStreetID;
        // These three buttons come back only through ShowButton, which ShowResult calls at the end
        // of a spin.
        HideButton();
        ShowPointer();
    }

    void HideButton()
    {
        m_Button_Exit.SetActive(false);
        m_Button_Roll_1.SetActive(false);
        m_Button_Roll_10.SetActive(false);
    }

    void ShowButton()
    {
        m_Button_Exit.SetActive(true);
        m_Button_Roll_1.SetActive(true);
        m_Button_Roll_10.SetActive(true);
    }

    void Dial_Start()
    {
        var street = BusinessStreetHelper.InStance().FindBusinessStreet(m_nStreetID);
        // An unknown street ID makes the spin do nothing.
        if (street != null)
        {
            if (PlayerHelper.InStance().GetPower() < street.nPower)
            {
                Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Power, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                BusinessStreetHelper.InStance().OnAskExplorBusinessStreet(m_nStreetID, resp =>
                {
                    int nResult = (int)resp["result"];
                    if (nResult == (int)EREQ_RESULT.RET_SUCCESS)
                    {
                        // Emptied before filling, so ShowResult shows only this spin's prizes.
                        m_Material_Cache.Clear();

                        JArray arrPrize = JArray.Parse(resp["prize"].ToString());

                        for (int i = 0; i < arrPrize.Count; i++)
                        {
                            ItemDesc item = new ItemDesc();
                            item.type = int.Parse(arrPrize[i]["type"].ToString());
                            item.param = int.Parse(arrPrize[i]["param"].ToString());
                            m_Material_Cache.Add(item);
                        }

                        int nLuck = (int)resp["lucky"];
                        Debug.Log("material street luck is " + nLuck);
                        RollStart(nLuck);

                        HideButton();

                        // Tells every object under the street scene that a spin began; objects
                        // without RollStart ignore it.
                        Base.GetInit().GetScene("Street-Scene").BroadcastMessage("RollStart", SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        GameData.ShowNotice(nResult);
                    }
                });
            }
        }
    }

    void Roll_10()
    {
        var street = BusinessStreetHelper.InStance().FindBusinessStreet(m_nStreetID);
        if (street != null)
        {
            // Ten spins need ten times the street's power cost.
            if (PlayerHelper.InStance().GetPower() < street.nPower * 10)
            {
                Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
                Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset", EUI_Type.PayTip_Power, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                BusinessStreetHelper.InStance().OnAskExplorBusinessSteetWithTen(m_nStreetID, resp =>
                {
                    int nResult = (int)resp["result"];
                    if (nResult == (int)EREQ_RESULT.RET_SUCCESS)
                    {
                        JArray arrPrize = JArray.Parse(resp["prize"].ToString());
                        for (int i = 0; i < arrPrize.Count; i++)
                        {
                            ItemDesc item = new ItemDesc();
                            item.type = int.Parse(arrPrize[i]["type"].ToString());
                            item.param = int.Parse(arrPrize[i]["param"].ToString());
                            // Each prize is shown as it is read; this path starts no pointer
                            // animation and leaves the buttons as they are.
                            GameData.ShowItemGet(item);
                        }
                    }
                    else
                    {
                        GameData.ShowNotice(nResult);
                    }
                });
            }
        }
    }

    void Close()
    {
        HideButton();
        Base.GetInit().GetScene("Street-Scene").SendMessage("GirlGetOut", SendMessageOptions.DontRequireReceiver);
    }

}
