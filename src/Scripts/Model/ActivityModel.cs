/*
 * Defines the message objects for the activity features: each class derives from GameAssumpsit,
 * and its constructor stamps op with one Game.MSG_ACVITY value, which is the only thing telling
 * messages apart. Most come in CSAsk/SCRet pairs that share a feature name, with the public fields
 * as the payload. ExchangeCodeWindow shows the usage pattern: it builds a CSAsk object, sets its
 * fields, posts it through UnityHttpHelper and reads the answer as a JObject. Collection fields
 * start as empty lists or dictionaries, so a freshly built message never holds a null collection.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

/// <summary>
/// Same field layout as SCRetMonthCardPrize (gem, sum), so only op distinguishes the two replies.
/// </summary>
public class SCRetVipCardPrize : GameAssumpsit
{
    public SCRetVipCardPrize()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_VIPCARD_PRIZE;
    }
    public int gem;
    public int sum;
}
/// <summary>
/// Request with no fields of its own; op alone carries its meaning, as with the other empty CSAsk
/// classes below.
/// </summary>
public class CSAskBeautyGroupContent : GameAssumpsit
{
    public CSAskBeautyGroupContent()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_BEAUTYGROUP_CONTENT;
    }
}
public class SCRetBeautyGroupContent : GameAssumpsit
{
    public SCRetBeautyGroupContent()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_BEAUTYGROUP_CONTENT;
    }
    /// <summary>
    /// goods and record start empty rather than null, so code looping over a freshly built reply
    /// makes zero passes instead of throwing.
    /// </summary>
    public List<GroupGoods> goods = new List<GroupGoods>();
    public List<int> record = new List<int>();
}
public class CSAskBeautyGroupBuy : GameAssumpsit
{
    public CSAskBeautyGroupBuy()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_BEAUTYGROUP_BUY;
    }
    /// <summary>
    /// id is the whole payload; an unset request has id 0.
    /// </summary>
    public int id;
}
public class SCRetBeautyGroupBuy : GameAssumpsit
{
    public SCRetBeautyGroupBuy()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_BEAUTYGROUP_BUY;
    }
    public int gem;
    public int gold;
    /// <summary>
    /// item starts as a new ItemDesc, so reading its fields on a fresh reply does not hit null.
    /// </summary>
    public ItemDesc item = new ItemDesc();
}
public class CSAskLuckyRoulInit : GameAssumpsit
{
    public CSAskLuckyRoulInit()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_LUCKYROUL_INIT;
    }
}
public class SCRetLuckyRoulInit : GameAssumpsit
{
    public SCRetLuckyRoulInit()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_LUCKYROUL_INIT;
    }
    /// <summary>
    /// The price, sale and sale-time fields come in parallel one/ten groups, matching the single
    /// CSAskLuckyDraw and the CSAskLuckyDrawTen requests further down.
    /// </summary>
    public int freeLuckRoulCount;
    public int priceone;
    public int priceten;
    public int onesale;
    public int onesaletime;
    public int tensale;
    public int tensaletime;
    /// <summary>
    /// Starts empty, so a reply with no prize entries still gives a list with zero items.
    /// </summary>
    public List<ItemDesc> prize = new List<ItemDesc>();
}
public class CSAskLuckyNewPrize : GameAssumpsit
{
    public CSAskLuckyNewPrize()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_LUCKYROUL_NEWPRIZE;
    }
}
public class SCRetLuckyNewPrize : GameAssumpsit
{
    public SCRetLuckyNewPrize()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_LUCKYROUL_NEWPRIZE;
    }
    public int gem;
    public List<ItemDesc> prize = new List<ItemDesc>();
}
public class CSAskLuckyDraw : GameAssumpsit
{
    public CSAskLuckyDraw()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_LUCKYROUL_DRAW;
    }
}
/// <summary>
/// Single-draw reply: one ItemDesc in item, created up front so it is never null on a new object.
/// </summary>
public class SCRetLuckyDraw : GameAssumpsit
{
    public SCRetLuckyDraw()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_LUCKYROUL_DRAW;
    }
    public int lucky;
    public int gems;
    public ItemDesc item = new ItemDesc();
}
public class CSAskLuckyDrawTen : GameAssumpsit
{
    public CSAskLuckyDrawTen()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_LUCKYROUL_DRAWTEN;
    }
}
/// <summary>
/// Ten-draw reply: same lucky and gems ints as the single draw, but its items come as a list
/// instead of one item.
/// </summary>
public class SCRetLuckyDrawTen : GameAssumpsit
{
    public SCRetLuckyDrawTen()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_LUCKYROUL_DRAWTEN;
    }
    public int lucky;
    public int gems;
    public List<ItemDesc> items = new List<ItemDesc>();
}
public class CSAskDailyPowerInfo : GameAssumpsit
{
    public CSAskDailyPowerInfo()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_DAILYPOWER_INFO;
    }
}
public class SCRetDailyPowerInfo : GameAssumpsit
{
    public SCRetDailyPowerInfo()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_DAILYPOWER_INFO;
    }
    public int active;
    public int prize;
}
public class CSAskDailyPowerGet : GameAssumpsit
{
    public CSAskDailyPowerGet()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_DAILYPOWER_GET;
    }
}
/// <summary>
/// Its op is SC_RET_DAILYPOWER, not a GET-suffixed value, and its one field is power.
/// </summary>
public class SCRetDailyPower : GameAssumpsit
{
    public SCRetDailyPower()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_DAILYPOWER;
    }
    public int power;
}
public class CSAskSpringInitialize : GameAssumpsit
{
    public CSAskSpringInitialize()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_SPRING_INITIALIZE;
    }
}
public class SCRetSpringInitialize : GameAssumpsit
{
    public SCRetSpringInitialize()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_SPRING_INITIALIZE;
    }
    public int ocost;
    public int acost;
    /// <summary>
    /// prize holds SpringFestSuit entries and rec holds ints; both start empty.
    /// </summary>
    public List<SpringFestSuit> prize = new List<SpringFestSuit>();
    public List<int> rec = new List<int>();
}
public class CSAskSpringFireOneSquib : GameAssumpsit
{
    public CSAskSpringFireOneSquib()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_SPRING_FIREONE;
    }
}
/// <summary>
/// FireOne and FireAll replies have identical fields (gem, item, num, total) and differ only in op,
/// so a handler that reads fields alone cannot tell them apart.
/// </summary>
public class SCRetSpringFireOneSquib : GameAssumpsit
{
    public SCRetSpringFireOneSquib()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_SPRING_FIREONE;
    }
    public int gem;
    public int item;
    public int num;
    public int total;
}
public class CSAskSpringFireAllSquib : GameAssumpsit
{
    public CSAskSpringFireAllSquib()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_SPRING_FIREALL;
    }
}
public class SCRetSpringFireAllSquib : GameAssumpsit
{
    public SCRetSpringFireAllSquib()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_SPRING_FIREALL;
    }
    public int gem;
    public int item;
    public int num;
    public int total;
}
public class CSAskSpringExchangePrize : GameAssumpsit
{
    public CSAskSpringExchangePrize()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_SPRING_EXCHANGE;
    }
    /// <summary>
    /// The exchange request names both a suit and a cloth id; both default to 0 if left unset.
    /// </summary>
    public int suit;
    public int cloth;
}
public class SCRetSpringExchangePrize : GameAssumpsit
{
    public SCRetSpringExchangePrize()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_SPRING_EXCHANGE;
    }
    /// <summary>
    /// Reply reports two id/count pairs, one for the cost and one for the prize; note the differing
    /// case of costhas and prizeHas.
    /// </summary>
    public int costid;
    public int costhas;
    public int prizeid;
    public int prizeHas;
}
public class CSAskValentineInit : GameAssumpsit
{
    public CSAskValentineInit()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_VALENTINE_INIT;
    }
}
public class SCRetValentineInit : GameAssumpsit
{
    public SCRetValentineInit()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_VALENTINE_INIT;
    }
    /// <summary>
    /// Four collections plus the single pay int; every list starts empty.
    /// </summary>
    public List<ValentinePrize> prizes = new List<ValentinePrize>();
    public List<int> rec = new List<int>();
    public int pay;
    public List<ValentinePayGift> gifts = new List<ValentinePayGift>();
    public List<int> his = new List<int>();
}
public class CSAskValentineExchange : GameAssumpsit
{
    public CSAskValentineExchange()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_VALENTINE_EXCHANGE;
    }
    public int id;
}
/// <summary>
/// Exchange reply: prize id plus the cost id and costhas, following the same cost pair naming as
/// the spring exchange reply.
/// </summary>
public class SCRetValentineExchange : GameAssumpsit
{
    public SCRetValentineExchange()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_VALENTINE_EXCHANGE;
    }
    public int prize;
    public int costid;
    public int costhas;
}
public class CSAskValentinePayGift : GameAssumpsit
{
    public CSAskValentinePayGift()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_VALENTINE_GIFT;
    }
    public int id;
}
public class SCRetValentinePayGift : GameAssumpsit
{
    public SCRetValentinePayGift()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_VALENTINE_GIFT;
    }
    /// <summary>
    /// id comes back with the prize list so the caller can match the reply to the gift it asked
    /// for.
    /// </summary>
    public int id;
    public List<ItemDesc> prize = new List<ItemDesc>();
}
public class CSAskAiresInitialize : GameAssumpsit
{
    public CSAskAiresInitialize()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_AIRES_INITIALIZE;
    }
}
public class CSAskAiresExchange : GameAssumpsit
{
    public CSAskAiresExchange()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_AIRES_EXCHANGE;
    }
    public int id;
}
public class CSAskOnlineGiftInit : GameAssumpsit
{
    public CSAskOnlineGiftInit()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_ONLINE_GIFTINIT;
    }
}
public class CSAskOnlineGiftPrize : GameAssumpsit
{
    public CSAskOnlineGiftPrize()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_ONLINE_GIFTPRIZE;
    }
    public int id;
}
public class CSAskChestPrize : GameAssumpsit
{
    public CSAskChestPrize()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_CHEST_PRIZE;
    }
    public int id;
}
public class SCRetChestPrize : GameAssumpsit
{
    public SCRetChestPrize()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_CHEST_PRIZE;
    }
    /// <summary>
    /// prizes starts empty, so an answer carrying no items reads as zero entries.
    /// </summary>
    public List<ItemDesc> prizes = new List<ItemDesc>();
}
public class CSAskMonthCardPrize : GameAssumpsit
{
    public CSAskMonthCardPrize()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_MONTHCARDPRIZE;
    }
}
public class SCRetMonthCardPrize : GameAssumpsit
{
    public SCRetMonthCardPrize()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_MONTHCARDPRIZE;
    }
    public int gem;
    public int sum;
}


public class CSAskMaterialMake : GameAssumpsit
{
    public CSAskMaterialMake()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_MATERIALMAKE;
    }
    public int id;
};
/// <summary>
/// Reply describes a conversion as two id/count pairs, src/srcNum and dst/dstNum.
/// </summary>
public class SCRetMaterialMake : GameAssumpsit
{
    public SCRetMaterialMake()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_MATERIALMAKE;
    }
    public int src;
    public int srcNum;
    public int dst;
    public int dstNum;
};
public class CSAskWealGiftPrize : GameAssumpsit
{
    public CSAskWealGiftPrize()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_WEAL_GIFTPRIZE;
    }
    public int wealid;
};
public class SCRetWealGiftPrize : GameAssumpsit
{
    public SCRetWealGiftPrize()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_WEAL_GIFTPRIZE;
    }
    public List<ItemDesc> prizes = new List<ItemDesc>();
};
public class CSAskClothTimeInfo : GameAssumpsit
{
    public CSAskClothTimeInfo()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_CLOTH_TIMEINFO;
    }
}
public class SCRetClothTimeInfo : GameAssumpsit
{
    public SCRetClothTimeInfo()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_CLOTH_TIMEINFO;
    }
    /// <summary>
    /// Keyed by int; ClothProgmoCtx also carries its own id, and nothing here keeps the key and
    /// that id equal.
    /// </summary>
    public Dictionary<int, ClothProgmoCtx> info = new Dictionary<int, ClothProgmoCtx>();
}
public class ClothProgmoCtx
{
    public int id;
    public int ts;
    public int num;
    public int mod;
    /// <summary>
    /// Starts at DateTime.MinValue, earlier than any real clock time, so until it is set any
    /// comparison against DateTime.Now treats it as already passed.
    /// </summary>
    public DateTime end = DateTime.MinValue;
}

public class CSAskStorePromoInfo : GameAssumpsit
{
    public CSAskStorePromoInfo()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_STORE_PROMOINFO;
    }
}
public class SCRetStorePromoInfo : GameAssumpsit
{
    public SCRetStorePromoInfo()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_STORE_PROMOINFO;
    }
    /// <summary>
    /// Keyed by int, same shape as the cloth time info reply but holding StoreProgmoCtx values.
    /// </summary>
    public Dictionary<int, StoreProgmoCtx> info = new Dictionary<int, StoreProgmoCtx>();
}
public class CSAskVIPDailyPrize : GameAssumpsit
{
    public CSAskVIPDailyPrize()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_VIPDAILY_PRIZE;
    }
}
/// <summary>
/// Reply carries nothing beyond op.
/// </summary>
public class SCRetVIPDailyPrize : GameAssumpsit
{
    public SCRetVIPDailyPrize()
    {
        op = (int)Game.MSG_ACVITY.SC_RET_VIPDAILY_PRIZE;
    }
}
public class CSAskChipCloth : GameAssumpsit
{
    public CSAskChipCloth()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_CHIP_CLOTH;
    }
    /// <summary>
    /// flag plus a list of ids; ids starts empty, so a request with no ids holds an empty list, not
    /// null.
    /// </summary>
    public int flag;
    public List<int> ids = new List<int>();
}
public class CSAskExchangeChipCloth : GameAssumpsit
{
    public CSAskExchangeChipCloth()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_EXCHANGE_CHIP_CLOTH;
    }
    public int cloth;
}
public class CSAskCommentPrize : GameAssumpsit
{
    public CSAskCommentPrize()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_COMMENT_PRIZE;
    }
}
public class CSAskLogout : GameAssumpsit
{
    public CSAskLogout()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_LOGOUT;
    }
}
public class CSAskAppSafeCheck : GameAssumpsit
{
    public CSAskAppSafeCheck()
    {
        op = (int)Game.MSG_ACVITY.CS_ASK_SAFE_CHECK;
        // All four strings are set to String.Empty, so a new check request never holds null
        // strings even if the caller fills only some of them.
        uid = String.Empty;
        platform = String.Empty;
        version = String.Empty;
        checksum = String.Empty;
    }
    public string uid;
    public string platform;
    public string version;
    public string checksum;
}
