/*
 * Requests the daily sale mission prize through PlayerMissionHelper. Result 2 reads the gem count
 * from the response and shows it as an item of type 2; other results go to GameData.ShowNotice.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class GetDailyPrize : MonoBehaviour 
{
	void OnClick()
	{
		Singleton<PlayerMissionHelper>.InStance().OnAskDailySaleMissionPrize(
			(JObject resp) => 
			{
				int nValue = (int)resp["result"];
				if (nValue == 2)
				{
					int gem = (int)resp["gem"];
					ItemDesc itemDesc = new ItemDesc();
					itemDesc.type = 2;
					itemDesc.FillParam(gem,0);
					GameData.ShowItemGet(itemDesc);
				}
				else
				{
					GameData.ShowNotice(nValue);
				}
				// Runs for every result, so the sale target panel refreshes whether or not the
				// prize was granted.
				Base.GetInit().GetWindow("Panel-SaleTarget").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
			}
		);
	}
}
