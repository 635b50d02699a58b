/*
 * Displays a limited-time suit activity: a title chosen by activity type, the girl model dressed
 * in the suit, one text entry per suit piece with its slot and source, and a countdown to the
 * activity's end. SetData selects the activity, looks up its ActivityCtx and draws title, girl and
 * content. The countdown runs every second from OnEnable until OnDisable, which also clears the
 * clothing asset bundles. Suit pieces come from m_Data.flag, a comma-separated list of item IDs
 * that ShowGirl and ShowContent each parse on their own.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
public class SuitShowing : MonoBehaviour {
	public UILabel m_Label_Title;
	public GameObject m_Girl_Obj;

	/// <summary>
	/// Null when FindActivity finds nothing; the girl is then left unchanged and the content and
	/// countdown labels are set to empty text.
	/// </summary>
	ActivityCtx m_Data;
	EAcitivityType m_eType;

	public UILabel m_Label_CountDown;
	public UILabel m_Label_Content;
	
	string strNormal = "[794E3B]";
	string strRed = "[FF5962]";
	string strYellow = "[FF7B41]";
	string strEnd = "[-]";

	void Start () {
	}

	void Update () {

	}

	void OnEnable()
	{
		// The first call runs at once and then every second; if SetData has not run yet, m_Data is
		// null and the label is cleared.
		InvokeRepeating("ShowCountDown", 0, 1);
	}
	
	void OnDisable()
	{
		CancelInvoke("ShowCountDown");

		ClothingResManager.GetInit().ClearAllAssetBundle(false);
	}

	public void SetData(EAcitivityType eType)
	{
		m_eType = eType;
		m_Data = ActivitiesHelper.InStance().FindActivity(m_eType);
		
		ShowTitle();
		ShowGirl();
		ShowContent();
	}

	void ShowTitle()
	{
		switch(m_eType)
		{
		case EAcitivityType.EActivity_Suit_PeopleSings:
			m_Label_Title.text = "歌姬到来，全民歌姬！！！";
			break;
		case EAcitivityType.EActivity_Suit_MarryDay:
			m_Label_Title.text = "结婚季，我们结婚吧！";
			break;
		case EAcitivityType.EActivity_Suit_StayTogetherForever:
			m_Label_Title.text = "执子之手，与子偕老";
			break;
		case EAcitivityType.EActivity_Suit_Taurus:
			m_Label_Title.text = "牛气冲天，金牛赐福";
			break;
		case EAcitivityType.EActivity_Suit_Succubus:
			m_Label_Title.text = "倾国倾城，绝代妖姬～";
			break;
		case EAcitivityType.EActivity_Suit_ChildDay:
			m_Label_Title.text = "欢乐儿童节，可爱小丑从天降";
			break;
		case EAcitivityType.EActivity_Suit_Lass:
			m_Label_Title.text = "接天莲叶无穷碧，映日荷花别样红";
			break;
		default:
			break;
		}
		
	}

	void ShowGirl()
	{
		List<int> avtList = new List<int>();
		
		if(null != m_Data)
		{
			// Empty entries are dropped, so "1001,2003," gives 1001 and 2003; int.Parse throws on
			// any entry that is not a whole number.
			string []items = m_Data.flag.Split(new [] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			for(int i=0; i<items.Length; i++)
			{
				avtList.Add(int.Parse(items[i]));
			}

			AvtData data = GameData.ConvertToAvtDataFromArray(avtList);
			// HideAll, then Reset with the built data, then ShowGirl; the girl object need not
			// handle any of them.
			m_Girl_Obj.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
			m_Girl_Obj.SendMessage("Reset", data, SendMessageOptions.DontRequireReceiver);
			m_Girl_Obj.SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);
		}
		
	}

	void ShowContent()
	{
		List<int> avtList = new List<int>();
		
		if(null != m_Data)
		{
			string []items = m_Data.flag.Split(new [] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			for(int i=0; i<items.Length; i++)
			{
				avtList.Add(int.Parse(items[i]));
			}
		}
		
		string field = string.Empty;
		// IDs with no AttireTle entry are skipped. Each found piece adds a "slot：name" line, a
		// source line and a blank line.
		for(int i=0; i<avtList.Count; i++)
		{
			AttireTle ctx = AttireTleHelper.InStance().FindAttireTle(avtList[i]);
			if(null != ctx)
			{
				field += strNormal;
				field += GetPart(ctx.nItemID);
				field += "：";
				field += strEnd;
				
				field += strYellow;
				field += ctx.strName;
				field += strEnd;
				
				field += "\n";
				field += strNormal;
				field += GetOriginal(ctx.nOrigin);
				field += strEnd;
				
				field += "\n";
				field += "\n";
			}
		}
		
		m_Label_Content.text = field;
	}

	string GetPart(int nID)
	{
		string str = string.Empty;
		
		// The slot comes from the thousands part of the ID: 3005/1000 is 3 by integer division,
		// cast to EAvtPart; a value with no case gives an empty string.
		AttireTle.EAvtPart ctx = (AttireTle.EAvtPart)(nID/1000);
		switch(ctx)
		{
		case AttireTle.EAvtPart.OVERCOAT:
			str = "外套";
			break;
		case AttireTle.EAvtPart.CLOTH:
			str = "上衣";
			break;
		case AttireTle.EAvtPart.PANTS:
			str = "下装";
			break;
		case AttireTle.EAvtPart.DRESS:
			str = "连衣裙";
			break;
		case AttireTle.EAvtPart.HAIRFRONT:
			str = "头发";
			break;
		case AttireTle.EAvtPart.SOCKS:
			str = "袜子";
			break;
		case AttireTle.EAvtPart.SHOOES:
			str = "鞋子";
			break;
		case AttireTle.EAvtPart.HEADDRESS:
			str = "头饰";
			break;
		case AttireTle.EAvtPart.EARRINGS:
			str = "耳饰";
			break;
		case AttireTle.EAvtPart.NECKLACE:
			str = "颈饰";
			break;
		case AttireTle.EAvtPart.BRACELET:
			str = "手饰";
			break;
		case AttireTle.EAvtPart.WAISTDEC:
			str = "腰饰";
			break;
		case AttireTle.EAvtPart.ANKLET:
			str = "腿饰";
			break;
		case AttireTle.EAvtPart.SPECIAL:
			str = "特殊";
			break;
		case AttireTle.EAvtPart.BAG:
			str = "提包";
			break;
		default:
			break;
		}
		
		return str;
	}

	string GetOriginal(int nOrigin)
	{
		string str = string.Empty;
		// Origins with no case fall through to the default source text.
		switch((EGameClothOrigin)nOrigin)
		{
		case EGameClothOrigin.ECLOTH_ORIGIN_MAKER:
			str = "物品来源：制作";
			break;
		case EGameClothOrigin.ECLOTH_ORIGIN_DEPOTBUY:
			str = "物品来源：购买";
			break;
		case EGameClothOrigin.ECLOTH_ORIGIN_HEART:
			str = "物品来源：心跳1v1";
			break;
		case EGameClothOrigin.ECLOTH_ORIGIN_MONTHATTEND:
			str = "物品来源：登录奖励";
			break;
		case EGameClothOrigin.ECLOTH_ORIGIN_LUCKYROUL:
			str = "物品来源：淘宝";
			break;
		case EGameClothOrigin.ECLOTH_ORIGIN_MIZHIWU:
			str = "物品来源：糖果屋";
			break;
		case EGameClothOrigin.ECLOTH_ORIGIN_MENGZHIWU:
			str = "物品来源：蔷薇堡";
			break;
		case EGameClothOrigin.ECLOTH_ORIGIN_HUANZHIWU:
			str = "物品来源：占星阁";
			break;
		case EGameClothOrigin.ECLOTH_ORIGIN_BEAUTYGROUP:
			str = "物品来源：梦幻美团";
			break;
		case EGameClothOrigin.ECLOTH_ORIGIN_EXHCANGE:
			str = "物品来源：套装兑换";
			break;
		default:
			str = "物品来源：暂无";
			break;
		}
		
		return str;
	}
	
	void ShowCountDown()
	{
		string strAll = string.Empty;
		
		if(null != m_Data)
		{
			// Measured from local time; only the Days and Hours parts are shown. 2 days 5 hours 30
			// minutes reads 2天5小时, and after the end time both parts go negative.
			TimeSpan dt = m_Data.end.Subtract(DateTime.Now);
			strAll = string.Empty;
			strAll += strNormal;
			strAll += "还有";
			strAll += strEnd;
			
			strAll += strRed;
			strAll+=string.Format("{0}", dt.Days);
			strAll += "天";
			strAll+=string.Format("{0}", dt.Hours);
			strAll += "小时";
			strAll += strEnd;
			
			strAll += strNormal;
			strAll += "就无法获得此套装了";
			strAll += strEnd;
		}
		
		m_Label_CountDown.text = strAll;
	}
}
