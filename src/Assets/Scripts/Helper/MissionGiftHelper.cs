/*
 * Holds mission gift data: up to six prize slots and a bit mask of the parts already claimed.
 * OnAskMissionGift fills the slots by position and the mask from the server. OnAskGetMissionGift
 * checks the mask locally and posts the claim only if the part's bit is clear. On success it
 * stores the new mask, adds the returned cloth to the depot and sends the stat event for parts 1
 * to 6.
 */
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
public class MissionGiftHelper : Singleton<MissionGiftHelper>
{
 
     
    /// <summary>
    /// Bit 2^part is set once that part is claimed; for part 3 the bit value is 8.
    /// </summary>
    public int m_mask = 0;
    public MissionGift[] m_prize = new MissionGift[6];


    /// <summary>
    /// Zeroes the fields of existing slots instead of dropping them, and skips slots that are still
    /// null.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < m_prize.Length ; i++)
        {
            if (m_prize[i] != null)
            {
                m_prize[i].cloth = 0;
                m_prize[i].lv = 0;
                m_prize[i].time = 0;
                m_prize[i].gold = 0;
            }
        }
        m_mask = 0;
    }

	public void OnAskMissionGift(System.Action<JObject> cb)
	{
		CSAskMissionGift request = new CSAskMissionGift ();
		request.uid = PlayerHelper.InStance().mUID;
		UnityHttpHelper.InStance().PostLit (
			request, 
			10000,
			new System.Action<JObject>((JObject resp) =>{
				int result = (int)resp["result"];

				if (result == (int)CommonResultDefine.CRD_SUCCEED)
				{
                    MissionGift ctx = null ;
                    JArray prizeArray = JArray.Parse( resp["prize"].ToString());
                    // Slot i takes the i-th array entry, so entries map to indexes 0 to 5 of the
                    // six slots; slots past the response count keep their previous contents.
                    for (int i = 0; i < prizeArray.Count; i++)
                    {
                        ctx = new MissionGift();

                        ctx.lv = int.Parse(prizeArray[i]["lv"].ToString());
                        ctx.cloth = int.Parse(prizeArray[i]["cloth"].ToString());
                        ctx.time = int.Parse(prizeArray[i]["time"].ToString());
                        ctx.gold = int.Parse(prizeArray[i]["gold"].ToString());
     
                        this.m_prize[i] = ctx;
                    }
                    this.m_mask = (int)resp["mask"];
				}

				if (cb != null)
				{
					cb (resp);
				}
			}),
            false);
	}
	public void OnAskGetMissionGift(int part , System.Action<JObject> cb)
	{
		CSAskGetMissionGift request = new CSAskGetMissionGift ();
		request.part = part;
        // Example: part 2 gives unit 4, and with mask 5 (binary 101) the AND is 4. The method then
        // returns at once, with no request, and cb is never called.
        int unit = (int)Mathf.Pow(2, part);
        int issued = m_mask & unit;
        if (issued != 0)
        {
            return;
        }
		UnityHttpHelper.InStance().Post (
			request, 
			10000,
			new System.Action<JObject>((JObject resp) =>{
				int result = (int)resp["result"];

				if (result == (int)CommonResultDefine.CRD_SUCCEED)
				{
                    // The server's mask replaces the local one; the bit is not set here.
                    m_mask = (int)resp["mask"];

                    int cloth = (int)resp["cloth"];
                    PlayerHelper.InStance().AddClothToDepot(cloth, 1);

                    switch (part)
                    {
                        case 1:
                            StatAgent.onEvent(((int)EStatisticsDefine.ESTA_MISSION_GIFT_ONE).ToString());
                            break;
                        case 2:
                            StatAgent.onEvent(((int)EStatisticsDefine.ESTA_MISSION_GIFT_TWO).ToString());
                            break;
                        case 3:
                            StatAgent.onEvent(((int)EStatisticsDefine.ESTA_MISSION_GIFT_THREE).ToString());
                            break;
                        case 4:
                            StatAgent.onEvent(((int)EStatisticsDefine.ESTA_MISSION_GIFT_FOUR).ToString());
                            break;
                        case 5:
                            StatAgent.onEvent(((int)EStatisticsDefine.ESTA_MISSION_GIFT_FIVE).ToString());
                            break;
                        case 6:
                            StatAgent.onEvent(((int)EStatisticsDefine.ESTA_MISSION_GIFT_SIX).ToString());
                            break;
                        // Other part values claim normally but send no stat event.
                        default:
                            break;
                    }
				}
				
				if (cb != null)
				{
					cb (resp);
				}
			})); 
	}
}
