/*
 * Keeps outpost reward templates keyed by id, with a prize flag that marks rewards already
 * claimed. Initialzie builds the map from the opinfo object and then sets prize to 1 for each id
 * in the outpust array. OnAskGetOutpost asks the server for one reward and, on success, marks it
 * claimed and adds the returned items to the player.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

public class OutpostCtx
{
	public int id;
	public int mission;
	/// <summary>
	/// 0 until the id appears in the outpust list or a claim succeeds, then 1.
	/// </summary>
	public int prize;
	public List<ItemDesc> ctx = new List<ItemDesc> ();
}

public class OutpostHelper : Singleton<OutpostHelper> 
{
	public Dictionary<int, OutpostCtx> mOutpostsPrize = new Dictionary<int, OutpostCtx> ();

	public void Initialzie (JToken tk)
	{
		mOutpostsPrize.Clear ();
		// Each property value of opinfo is one outpost with id, mission and a ctx list of items;
		// the property names are not read.
		JObject objs = JObject.Parse (tk ["opinfo"].ToString ());

		OutpostCtx pitem = null;

		foreach (var item in objs)
		{
			pitem = new OutpostCtx ();

			pitem.id = int.Parse (item.Value ["id"].ToString ());
			pitem.mission = int.Parse (item.Value ["mission"].ToString ());

			JArray arr = JArray.Parse (item.Value ["ctx"].ToString ());

			ItemDesc desc = null;

			for (int j = 0; j < arr.Count; ++j) 
			{
				desc = new ItemDesc ();
				
				desc.type = int.Parse (arr [j] ["type"].ToString ());
				desc.param = int.Parse (arr [j] ["param"].ToString ());
				
				pitem.ctx.Add (desc);
			}

			// Dictionary.Add throws if two entries share an id.
			mOutpostsPrize.Add (pitem.id, pitem);
		}

		// This runs after the map is built, because marking looks up entries that must already be
		// loaded; ids not found are logged and skipped.
		JArray pt_arr = JArray.Parse (tk ["outpust"].ToString ());

		for (int i = 0; i < pt_arr.Count; ++i) 
		{
			int id = int.Parse (pt_arr [i].ToString ()); 
			OutpostCtx ctx = FindOutpostCtx (id);

			if (ctx == null) 
			{
				DebugLogManager.Log ("无法查找到通关宝箱模板数据,id:" + id);
				continue;
			}

			ctx.prize = 1;
		}
	}

	public OutpostCtx FindOutpostCtx (int id)
	{
		if (mOutpostsPrize.ContainsKey (id)) 
		{
			return mOutpostsPrize [id];
		}

		return null;
	}

	public void OnAskGetOutpost (int id, Action<JObject> cb)
	{
		CSAskOutpostPrize req = new CSAskOutpostPrize ();
		req.outpostid = id;

		UnityHttpHelper.InStance ().Post (req, 10000, (JObject resp) => 
		{
			int nResult = (int)resp ["result"];

			if(nResult == 2)
			{
				OutpostCtx ctx = FindOutpostCtx (id);
				if (ctx != null) 
				{
					ctx.prize = 1;

					// One ItemDesc is reused for each prize since AddItem reads its fields
					// straight away.
					ItemDesc desc = new ItemDesc();

					JArray arr = JArray.Parse(resp["prizes"].ToString());
					for(int i = 0; i < arr.Count; ++i)
					{
						desc.type = (int)arr[i]["type"];
						desc.param = (int)arr[i]["param"];

						Singleton<PlayerHelper>.InStance().AddItem(desc);
					}
				} 
				else 
				{
					DebugLogManager.Log("请求领取通关宝箱奖励, 无法查找到通关宝箱模板数据, id:" + id);
				}
			}

			if(cb != null)
			{
				cb(resp);
			}

		});
	}
}
