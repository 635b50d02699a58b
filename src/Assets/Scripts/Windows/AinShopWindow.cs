/*
 * Drives the shop's order panel. Reset asks the server for the daily orders, stores each one with
 * a local cooldown deadline in m_NormalOrderData, then RefreshUI shows one slot object per order
 * along with the refresh cost, the remaining order count and the advanced-order NPC text. The
 * order-refresh, cooldown-clear and normal-order commit handlers post a request and, on success,
 * rebuild the same list from the reply's orders array before calling RefreshUI; a failed reply
 * shows a notice instead. Costs, the advanced order ID and the order count are static, so every
 * instance sees the same values.
 */
using UnityEngine;
using System;
using Newtonsoft.Json.Linq;

public class AinShopWindow : MonoBehaviour 
{
	/// <summary>
	/// One order as received. nIndex is its 1-based position in the server's orders array, nID is
	/// the order ID, and ftCdEndTime is the Time.time at which its cooldown ends: a cd of 30
	/// received at Time.time 100 gives 130.
	/// </summary>
	public struct NormalOrder
	{
		public int nIndex;
		public int nID;
		public float ftCdEndTime;
	}

	/// <summary>
	/// Slot objects in display order. RefreshUI pairs slot i with m_NormalOrderData[i], so each
	/// slot needs a NormalOrderCD component.
	/// </summary>
	public System.Collections.Generic.List<GameObject> m_NormalOrderList = new  System.Collections.Generic.List<GameObject>();
	/// <summary>
	/// Rebuilt from every successful order reply, and its indices line up with m_NormalOrderList.
	/// </summary>
	private System.Collections.Generic.List<NormalOrder> m_NormalOrderData = new  System.Collections.Generic.List<NormalOrder>();
	/// <summary>
	/// Set from the reply's cdsum field in Reset; nothing in this class reads it.
	/// </summary>
	public static int m_nNormalOrderCdInterval = 1;	
	public GameObject m_AdvOrderNpcText; 
	public GameObject m_Label_OrderCount;
	/// <summary>
	/// Gem cost of refreshing the order list, taken from freshcast; RefreshNormalOrder compares it
	/// with the player's gems.
	/// </summary>
	public static int m_nRefresh_Order_Cost = 0;
	/// <summary>
	/// Gem cost of clearing an order cooldown, taken from cdcast; RefreshOrderCD compares it with
	/// the player's gems.
	/// </summary>
	public static int m_nRefresh_CD_Cost = 0;
	/// <summary>
	/// A value of 0 means there is no advanced order, and RefreshUI then hides the NPC text.
	/// </summary>
	public static int m_nAdvOrderID = 0;
	/// <summary>
	/// Remaining order count from the server; when it is 0 or lower, RefreshUI hides the refresh
	/// button.
	/// </summary>
	public static int m_nOrderCount = 0;
	public GameObject m_Label_RefreshCost;
	public GameObject m_Button_Refresh;
	public UILabel m_Label_Refresh;
	public GameObject m_Title_Label;
	public GameObject m_ShopName_Label;
	public GameObject m_RandomShopCD_Obj;

	void Start()
	{
		// The shop name is the player name and a space, followed by the localized ShopName text.
		m_ShopName_Label.GetComponent<UILabel>().text = string.Format("{0} ",Singleton<PlayerHelper>.InStance().mName);
		m_ShopName_Label.GetComponent<UILabel>().text += Singleton<LanguageHelper>.InStance().FindLanguage((int)enumLanguageAin.ShopName);
		m_Title_Label.GetComponent<UILabel>().text = "订单";
		m_Label_Refresh.text = "刷新订单";
	}

	void Update()
	{
		// Runs every frame so the stranger-shop cooldown overlay follows the clock.
		RandomShopCD();
	}

	//秒随机宅邸CD
	public static float m_ftLastToRandomShopTime = -60*60;
	/// <summary>
	/// Shows a 3-second radial cooldown after a stranger-shop visit. fillAmount is 1 - elapsed/3,
	/// so 1.5 s elapsed gives 0.5, and after 3 s the object is hidden.
	/// </summary>
	void RandomShopCD()
	{
		float test = Time.time - m_ftLastToRandomShopTime;
		if(test > 3)
		{
			m_RandomShopCD_Obj.SetActive(false);
			return;
		}
		else
		{
			m_RandomShopCD_Obj.GetComponent<UISprite>().fillAmount = 1 - test/3;
			m_RandomShopCD_Obj.SetActive(true);
		}
	}

	//重置数据
	void Reset()
	{
		//隐藏骗局NPC
		m_AdvOrderNpcText.SetActive(false);
		//隐藏所有订单物体
		for(int i = 0; i < m_NormalOrderList.Count; ++i)
		{
			m_NormalOrderList[i].SetActive(false);
		}
		m_Label_RefreshCost.SetActive(false);
		m_Button_Refresh.SetActive(false);

		//隐藏引导
		BroadcastMessage("RefreshNewbie",SendMessageOptions.DontRequireReceiver);

		// Fetches today's orders. The slots and refresh controls stay hidden until the reply
		// arrives and RefreshUI runs.
		CSAskShopDailyMission cmd = new CSAskShopDailyMission();
		cmd.uid = Singleton<PlayerHelper>.InStance().mUID;
		UnityHttpHelper.InStance().Post(cmd, 10000, delegate(JObject resp) {
			// The list is cleared before the status is checked, so after a failed reply it is
			// empty while the visible slots keep their last state.
			m_NormalOrderData.Clear();

			int nResult = (int)resp["result"];
			if(nResult == (int)EngineDefine.eStatusCode.SUCC)
			{
				// The orders field is turned back into a JArray from its string form.
				JArray orderNote = JArray.Parse(resp["orders"].ToString());
				for(int i = 0; i < orderNote.Count; ++i)
				{
					NormalOrder temp = new NormalOrder();
					temp.nIndex = i+1;
					temp.nID = int.Parse(orderNote[i]["id"].ToString());
					//cd
					int nCD = int.Parse(orderNote[i]["cd"].ToString());
					// Turns the relative cooldown in seconds into an absolute Time.time deadline,
					// so a cd of 0 means the order is ready now.
					temp.ftCdEndTime = Time.time + nCD;
					m_NormalOrderData.Add(temp);
				}
				// Only Reset reads the costs and the cooldown interval; the other handlers keep
				// the values from the last Reset.
				m_nAdvOrderID = int.Parse(resp["superOrder"].ToString());
				m_nOrderCount = int.Parse(resp["orderCount"].ToString());
				m_nRefresh_CD_Cost = int.Parse(resp["cdcast"].ToString());
				m_nRefresh_Order_Cost = int.Parse(resp["freshcast"].ToString());
				//获取普通订单CD间隔
				m_nNormalOrderCdInterval = int.Parse(resp["cdsum"].ToString());
				
				RefreshUI();
			}
		});
	}

	//刷新界面展示
	void RefreshUI()
	{
		// Slots beyond the number of received orders are hidden: 5 slots with 3 orders shows slots
		// 0 to 2 and hides 3 and 4.
		for(int i = 0; i < m_NormalOrderList.Count; ++i)
		{
			if(i >= m_NormalOrderData.Count)
			{
				m_NormalOrderList[i].SetActive(false);
				continue;
			}
			m_NormalOrderList[i].SetActive(true);
			m_NormalOrderList[i].GetComponent<NormalOrderCD>().SetData(m_NormalOrderData[i]);
		}
		m_Label_RefreshCost.SetActive(true);
		m_Label_RefreshCost.GetComponent<UILabel>().text = string.Format("{0}",m_nRefresh_Order_Cost);
		m_Button_Refresh.SetActive(true);

		string strorder = string.Empty;
		strorder += "剩余订单次数：";
		strorder += m_nOrderCount.ToString();
		m_Label_OrderCount.GetComponent<UILabel>().text = strorder;
		// Overrides the activation a few lines above, so with no orders left the refresh button is
		// hidden.
		if(m_nOrderCount <= 0)
		{
			m_Button_Refresh.SetActive(false);
		}
		else{
			m_Button_Refresh.SetActive(true);
		}
		// Asks the shop scene to reset after each UI refresh; a scene without a Reset handler
		// raises no error.
		Base.GetInit().GetScene("AinShop-Scene").SendMessage("Reset",SendMessageOptions.DontRequireReceiver);
		if(m_nAdvOrderID == 0)
		{
			m_AdvOrderNpcText.SetActive(false);
		}
		else
		{
			m_AdvOrderNpcText.SetActive(true);
		}
	}

	//拒绝骗局
	public void RejectAdvanceOrder()
	{
		// Declines the advanced order. On success the ID is cleared, so RefreshUI hides the NPC
		// text.
		CSAskShopOrderCancle cmd = new CSAskShopOrderCancle();
		UnityHttpHelper.InStance().Post(cmd, 10000, delegate(JObject resp) {
			int nResult = (int)resp["result"];
			if(nResult == (int)EngineDefine.eStatusCode.SUCC)
			{
				m_nAdvOrderID = 0;
				RefreshUI();
			}
			else
			{
				GameData.ShowNotice(nResult);
			}
			
		});
	}

	//刷新订单
	public void RefreshNormalOrder()
	{
		// Gems are checked on the client first. If the player is short, the pay tip window opens
		// in gem mode and no request is sent.
		if(Singleton<PlayerHelper>.InStance().GetGem() < m_nRefresh_Order_Cost)
		{
			Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset",EUI_Type.PayTip_Gem,SendMessageOptions.DontRequireReceiver);
			return;
		}
		
		CSAskShopDailyRefresh cmd = new CSAskShopDailyRefresh();
		UnityHttpHelper.InStance().Post(cmd, 10000, delegate(JObject resp) {
			m_NormalOrderData.Clear();
			
			int nResult = (int)resp["result"];
			if(nResult == (int)EngineDefine.eStatusCode.SUCC)
			{
				JArray orderNote = JArray.Parse(resp["orders"].ToString());
				for(int i = 0; i < orderNote.Count; ++i)
				{
					NormalOrder temp = new NormalOrder();
					temp.nIndex = i+1;
					temp.nID = int.Parse(orderNote[i]["id"].ToString());
					//cd
					int nCD = int.Parse(orderNote[i]["cd"].ToString());
					temp.ftCdEndTime = Time.time + nCD;
					m_NormalOrderData.Add(temp);
				}
				
				// The reply carries the gem balance after the charge, and that balance replaces
				// the local one rather than the cost being subtracted here.
				int gem = int.Parse(resp["gem"].ToString());
				Singleton<PlayerHelper>.InStance().SetGem(gem);
				
				RefreshUI();
			}
			else
			{
				GameData.ShowNotice(nResult);
			}
		});
	}

	//刷新订单CD
	public void RefreshOrderCD(int nIndex)
	{
		// Same client-side gem check, this time against the cooldown-clear cost.
		if(Singleton<PlayerHelper>.InStance().GetGem() < m_nRefresh_CD_Cost)
		{
			Base.GetInit().GetWindow("Panel-PayTipWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-PayTipWindow").SendMessage("Reset",EUI_Type.PayTip_Gem,SendMessageOptions.DontRequireReceiver);
			return;
		}

		CSAskShopDailyClearCD cmd = new CSAskShopDailyClearCD();
		// nIndex goes to the server unchanged, and the reply carries the full order list again.
		cmd.orderIndex = nIndex;
		UnityHttpHelper.InStance().Post(cmd, 10000, delegate(JObject resp) {
			m_NormalOrderData.Clear();
			
			int nResult = (int)resp["result"];
			if(nResult == (int)EngineDefine.eStatusCode.SUCC)
			{
				JArray orderNote = JArray.Parse(resp["orders"].ToString());
				for(int i = 0; i < orderNote.Count; ++i)
				{
					NormalOrder temp = new NormalOrder();
					temp.nIndex = i+1;
					temp.nID = int.Parse(orderNote[i]["id"].ToString());
					//cd
					int nCD = int.Parse(orderNote[i]["cd"].ToString());
					temp.ftCdEndTime = Time.time + nCD;
					m_NormalOrderData.Add(temp);
				}
				
				int gem = int.Parse(resp["gem"].ToString());
				Singleton<PlayerHelper>.InStance().SetGem(gem);
				
				RefreshUI();
			}
			else
			{
				GameData.ShowNotice(nResult);
			}
		});
	}

	//提交订单
	public void CommitNormalOrder(int nIndex, System.Collections.Generic.List<ItemSelectWindow.ItemSelect> attireList)
	{
		// Builds the submitted clothing list from the selection. The same list is reused in the
		// reply handler to remove those items from the local depot.
		CSAskShopDailyMissionPrize commitOrder = new CSAskShopDailyMissionPrize();
		commitOrder.uid = Singleton<PlayerHelper>.InStance().mUID;
		commitOrder.order = nIndex;
		commitOrder.cloth = new System.Collections.Generic.List<OrderClothInfo>();
		for(int i = 0; i < attireList.Count; ++i)
		{
			OrderClothInfo cinfo = new OrderClothInfo();
			cinfo.id = attireList[i].nID;
			cinfo.num = attireList[i].nNum;
			commitOrder.cloth.Add(cinfo);
		}
		UnityHttpHelper.InStance().Post(commitOrder, 10000, delegate(JObject resp) {

			m_NormalOrderData.Clear();
			
			int nResult = (int)resp["result"];
			if(nResult == (int)EngineDefine.eStatusCode.SUCC)
			{
				for(int i = 0; i < commitOrder.cloth.Count;++i)
				{
					// A negative count deducts each submitted item, and only after the server
					// accepts the commit.
					Singleton<AttrireDepotHelper>.InStance().AddCloth(commitOrder.cloth[i].id, -commitOrder.cloth[i].num);
				}
				JArray orderNote = JArray.Parse(resp["orders"].ToString());
				for(int i = 0; i < orderNote.Count; ++i)
				{
					NormalOrder temp = new NormalOrder();
					temp.nIndex = i+1;
					temp.nID = int.Parse(orderNote[i]["id"].ToString());
					//cd
					int nCD = int.Parse(orderNote[i]["cd"].ToString());
					temp.ftCdEndTime = Time.time + nCD;
					m_NormalOrderData.Add(temp);
				}
				//结算 跳出获得
				int gold = int.Parse(resp["gold"].ToString());
				int gem = int.Parse(resp["gem"].ToString());
				Singleton<PlayerHelper>.InStance().SetGem(gem);
				Singleton<PlayerHelper>.InStance().SetMoney(gold);
				// The sgold amount is shown in an item-get popup as a money item.
				int nSupergold = int.Parse(resp["sgold"].ToString());
				
				ItemDesc itemDesc = new ItemDesc();
				itemDesc.type = (int)EGameItemType.EITEM_TYPE_MONEY;
				itemDesc.FillParam(nSupergold,0);
			    GameData.ShowItemGet(itemDesc);
				
				m_nAdvOrderID = int.Parse(resp["superOrder"].ToString());
				m_nOrderCount = int.Parse(resp["orderCount"].ToString());

				// Each prize entry is a type/param pair; it is added to the player and shown in
				// its own popup.
				JArray prizeNote = JArray.Parse(resp["prize"].ToString());
				for(int i = 0; i < prizeNote.Count; ++i)
				{
					ItemDesc temp = new ItemDesc();
					temp.type = int.Parse(prizeNote[i]["type"].ToString());
					temp.param = int.Parse(prizeNote[i]["param"].ToString());
					Singleton<PlayerHelper>.InStance().AddItem(temp);
					GameData.ShowItemGet(temp);
				}
				
				RefreshUI();

				// The daily sale completion event fires after the UI already shows the new state.
				Singleton<GameEventDispatcher>.InStance().OnActiveEvent(EGameActionDefine.EACTION_EVENT_DAILYSALEMISSION_COMPLETE, 0, 0);
			}
			else
			{
				GameData.ShowNotice(nResult);
			}
			
		});
	}

	//提交骗局订单
	public void CommitAdvOrder(int nCloth)
	{
		// Submits one clothing item for the advanced order. The reply names the item that was
		// consumed, and one unit of it is removed from the depot.
		CSAskFinishShopOrderMission cmd = new CSAskFinishShopOrderMission();
		cmd.uid = Singleton<PlayerHelper>.InStance().mUID;
		cmd.order = m_nAdvOrderID;
		cmd.cloth = nCloth;
		UnityHttpHelper.InStance().Post(cmd, 10000, delegate(JObject resp) {

			int nResult = (int)resp["result"];
			if(nResult == (int)EngineDefine.eStatusCode.SUCC)
			{
				int nOrder = int.Parse(resp["order"].ToString());
				int nClothID = int.Parse(resp["cloth"].ToString());
				Singleton<AttrireDepotHelper>.InStance().AddCloth(nClothID,-1);
				int nFlag = int.Parse(resp["flag"].ToString());
				
				System.Collections.Generic.List<ItemDesc> m_Cost = new System.Collections.Generic.List<ItemDesc>();
				// Rewards arrive in the gold field as a type/param array. They are added to the
				// player and collected for the prize window.
				JArray prizeNote = JArray.Parse(resp["gold"].ToString());
				for(int i = 0; i < prizeNote.Count; ++i)
				{
					ItemDesc temp = new ItemDesc();
					temp.type = int.Parse(prizeNote[i]["type"].ToString());
					temp.param = int.Parse(prizeNote[i]["param"].ToString());
					
					Singleton<PlayerHelper>.InStance().AddItem(temp);
					
					m_Cost.Add(temp);
				}

				Base.GetInit().GetWindow("Panel-AdvanceOrderPrizeWindow").SetActive(true);
				Base.GetInit().GetWindow("Panel-AdvanceOrderPrizeWindow").GetComponent<AdvanceOrderPrizeWindow>().SetData(nOrder,nFlag,m_Cost);
				
				// Clears the advanced order so RefreshUI hides its NPC text; the normal order list
				// is not rebuilt here.
				m_nAdvOrderID = 0;
				m_nOrderCount = int.Parse(resp["orderCount"].ToString());
				RefreshUI();
				
				// The order-mission completion event fires only when the reply's flag is 1.
				if(nFlag == 1)
				{
					Singleton<GameEventDispatcher>.InStance().OnActiveEvent(EGameActionDefine.EACTION_EVENT_ORDERMISSION_COMPLETE, m_nAdvOrderID, 0);
				}
			}
			else
			{
				GameData.ShowNotice(nResult);
			}
			
		});
	}
	
	//去陌生人小店
	void ToStrangerShop()
	{
		// The time is stamped before the request, so the 3-second overlay starts even if the
		// request fails.
		m_ftLastToRandomShopTime = Time.time;
		CSAskRandomLadyShopInfo cmd = new CSAskRandomLadyShopInfo();
		cmd.uid = Singleton<PlayerHelper>.InStance().mUID;
		UnityHttpHelper.InStance().Post(cmd, 10000, delegate(JObject resp) {
			int nResult = (int)resp["result"];
			if(nResult == (int)EngineDefine.eStatusCode.SUCC)
			{
				var strUID = (string)resp["uid"];
				string strName = (string)resp["name"];
				int nSeat = (int)resp["floor"];
				int nCarpetID = (int)resp["carpet"];

				UnityEngine.Debug.Log(string.Format("to other player's shop {0} {1} {2} {3} {4}",nResult,strUID,strName,nSeat,nCarpetID));

				SCLadyShopInfo msg = new SCLadyShopInfo();
				msg.result = nResult;
				msg.uid = strUID;
				msg.name = strName;
				msg.floor = nSeat;
				msg.carpet = nCarpetID;

				// The slots and price arrays are copied by position into the message's own arrays.
				JArray jarr = JArray.Parse(resp["slots"].ToString());
				for(int i = 0;i < jarr.Count;++i)
				{
					msg.slots[i] = (int)jarr[i];
				}
				JArray jarrPrice = JArray.Parse(resp["price"].ToString());
				for(int i = 0;i < jarrPrice.Count;++i)
				{
					msg.price[i] = (int)jarrPrice[i];
				}
				// Hides this shop's panel and scene, then opens the other player's shop window and
				// scene, each reset with the same message.
				Base.GetInit().GetWindow("Panel-AinShop").SetActive(false);
				Base.GetInit().GetScene("AinShop-Scene").SetActive(false);
				
				Base.GetInit().GetWindow("Panel-OtherPlayerShop").SetActive(true);
				Base.GetInit().GetWindow("Panel-OtherPlayerShop").SendMessage("Reset",msg,SendMessageOptions.DontRequireReceiver);
				Base.GetInit().GetScene("OtherPlayerShop-Scene").SetActive(true);
				Base.GetInit().GetScene("OtherPlayerShop-Scene").SendMessage("Reset",msg,SendMessageOptions.DontRequireReceiver);
				Base.GetInit().GetWindow("Panel-Cover-SetAttire").SendMessage("Cover_Next",SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				GameData.ShowNotice(nResult);
			}
		});
	}

	//切换到1v1
	void SetAin_PK_Attire()
	{
		// Opens the loading overlay, then makes the switch 1.45 seconds later through Invoke by
		// method name.
		SmallLoading.GetInit().Open(5f, true);
		Invoke("ToAinAttire",1.45f);
	}
	//切换到1v1
	void ToAinAttire()
	{
		Base.GetInit().GetWindow("Panel-AinShop").SetActive(false);
		Base.GetInit().GetScene("AinShop-Scene").SetActive(false);
		Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(true);
		Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("Reset",EUI_Type.PK,SendMessageOptions.DontRequireReceiver);
		
		// Dresses the shared girl model from the challenge helper's stored avatar string, then
		// sets the current room background.
		AvtData avt = GameData.String_To_AvtData(Singleton<ChallengeHelper>.InStance().mChallengeAvts);
		Base.GetInit().m_Girl.SetActive(true);
		Base.GetInit().m_Girl.SendMessage("HideAll",SendMessageOptions.DontRequireReceiver);
		Base.GetInit().m_Girl.SendMessage("Reset",avt,SendMessageOptions.DontRequireReceiver);
		Base.GetInit().m_Girl.SendMessage("ShowGirl",SendMessageOptions.DontRequireReceiver);
		Base.GetInit().m_Girl.SendMessage("Change_BG",GameData.GetCurRoomBGResID(),SendMessageOptions.DontRequireReceiver);

		Base.GetInit().GetWindow("Panel-Cover-SetAttire").SendMessage("Cover_Next",SendMessageOptions.DontRequireReceiver);
	}

	//销售目标
	void OpenSaleTarget()
	{
		Base.GetInit().GetWindow("Panel-SaleTarget").SetActive(true);
		Base.GetInit().GetWindow("Panel-SaleTarget").SendMessage("Reset",SendMessageOptions.DontRequireReceiver);
	}

	//订购界面
	void OrderWindow_Open()
	{
		//to order win
		Base.GetInit().GetWindow("Panel-AinShop").SetActive(false);
		Base.GetInit().GetScene("AinShop-Scene").SetActive(false);
		Base.GetInit().GetWindow("Panel-OrderWindow").SetActive(true);
		Base.GetInit().GetWindow("Panel-OrderWindow").SendMessage("Reset",SendMessageOptions.DontRequireReceiver);
	}

	//检验界面
	void CheckWindow_Open()
	{
		VipInfoHelper.VipPrivilege temp = Singleton<VipInfoHelper>.InStance().GetVipPrivilege(Singleton<PlayerHelper>.InStance().mVipLev);
		// A player whose VIP privilege has mOnlineSale of 0 gets a confirm message instead of the
		// check window.
		if(temp.mOnlineSale == 0)
		{
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
			Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset",Singleton<LanguageHelper>.InStance().FindLanguage((int)enumLanguageAin.ShopVipLimit),SendMessageOptions.DontRequireReceiver);
			return;
		}

		Base.GetInit().GetWindow("Panel-CheckWindow").SetActive(true);
		Base.GetInit().GetWindow("Panel-CheckWindow").SendMessage("Reset",true,SendMessageOptions.DontRequireReceiver);
		Base.GetInit().GetWindow("Panel-Cover-Check").SendMessage("Cover_Next",SendMessageOptions.DontRequireReceiver);
	}

	//退店回世界地图
	void Close()
	{
		// Same delayed pattern as SetAin_PK_Attire: loading overlay first, then ToWorldMap after
		// 1.45 seconds.
		SmallLoading.GetInit().Open(5f, true);
		Invoke("ToWorldMap",1.45f);
	}
	//退店回世界地图
	void ToWorldMap()
	{
		Base.GetInit().GetWindow("Panel-AinShop").SetActive(false);
		// Deactivates the panel before deleting it, then deletes the shop's related windows and
		// scenes.
		Base.GetInit().DeleteWindow("Panel-AinShop");
		
		Base.GetInit().DeleteWindow("Panel-OtherPlayerShop");
		Base.GetInit().DeleteWindow("Panel-CheckWindow");
		Base.GetInit().DeleteWindow("Panel-Counter");
		Base.GetInit().DeleteWindow("Panel-OtherPlayerCounter");
		Base.GetInit().DeleteWindow("Panel-ShopRefit");
		Base.GetInit().DeleteWindow("Panel-ShopRefitConfirm");
		Base.GetInit().DeleteWindow("Panel-CheckConfirm");
		
		Base.GetInit().DeleteWindow("Panel-PK-BG-Ain");
		Base.GetInit().DeleteWindow("Panel-PK-BG-Other");
		Base.GetInit().DeleteWindow("Panel-PK-UI");
		Base.GetInit().DeleteWindow("Panel-ChangeClothing");
		Base.GetInit().DeleteWindow("Panel-SaleTarget");
		
		Base.GetInit().GetScene("AinShop-Scene").SetActive(false);
		Base.GetInit().DeleteScene("AinShop-Scene");
		Base.GetInit().DeleteScene("OtherPlayerShop-Scene");
		
		// Clears downloaded objects before the world map opens and Base is asked to change level.
		DownloadManager.GetInit().ClearAllObj();
		
		Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
		Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset",SendMessageOptions.DontRequireReceiver);
		Base.GetInit().SendMessage("ChangeLevel",SendMessageOptions.DontRequireReceiver);
	}
}
