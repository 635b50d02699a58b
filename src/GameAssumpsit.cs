/*
 * Declares the payload classes for a run of numbered operations. Each class extends GameAssumpsit,
 * sets the inherited op member to a fixed code in its constructor and declares public fields with
 * starting values; it has no other behaviour. Most classes come in pairs: a CSAsk class takes an
 * even code and its SCRet partner takes the next odd one, as in 2708 and 2709. A few names and
 * codes break that pattern, so the op value is a better guide than the class name. Lists and
 * strings mostly start empty rather than null, and MagicCostInfo and OrderClothInfo are plain
 * holders carried inside other messages.
 */
using System;

/// <summary>
/// Holds op code 2707 and a ranking list. The constructor body runs after GameAssumpsit's
/// constructor has finished, so the op assigned here replaces any value the base type leaves in
/// place.
/// </summary>
public class SCRetLastWeekRanking : GameAssumpsit {
    public int result;
    /// <summary>
    /// Starts as an empty list, so code can take Count or loop over it without a null check when no
    /// entries were added. The same holds for most list fields below.
    /// </summary>
    public System.Collections.Generic.List<LadiesBeautyContestScore> ranking = new System.Collections.Generic.List<LadiesBeautyContestScore>();
    
    public SCRetLastWeekRanking () {
        op = 2707;
    }
}

/// <summary>
/// Declares no fields of its own. Only op code 2708 tells it apart from other field-less requests,
/// and SCRetBeautyTodayRanking on 2709 reuses the same ranking shape as the 2707 class above.
/// </summary>
public class CSAskBeautyTodayRanking : GameAssumpsit {
    public CSAskBeautyTodayRanking () {
        op = 2708;
    }
}

public class SCRetBeautyTodayRanking : GameAssumpsit {
    public int result;
    public System.Collections.Generic.List<LadiesBeautyContestScore> ranking = new System.Collections.Generic.List<LadiesBeautyContestScore>();
    
    public SCRetBeautyTodayRanking () {
        op = 2709;
    }
}

public class CSAskRaterPrize : GameAssumpsit {
    /// <summary>
    /// Starts as string.Empty rather than null. Each uid, token and name field in this file uses
    /// the same default, so string calls on an unset value see a zero-length string instead of
    /// throwing.
    /// </summary>
    public string uid = string.Empty;
    
    public CSAskRaterPrize () {
        op = 2710;
    }
}

/// <summary>
/// Reply on 2711 to CSAskRaterPrize on 2710. money and eva are ints that default to 0, so a zero
/// cannot be told apart from a field that was never assigned.
/// </summary>
public class SCRetRaterPrize : GameAssumpsit {
    public int result;
    public int money;
    public int eva;
    
    public SCRetRaterPrize () {
        op = 2711;
    }
}

public class CSAskBeautyTheme : GameAssumpsit {
    public CSAskBeautyTheme () {
        op = 2712;
    }
}

/// <summary>
/// Here theme is a string, next to a time int. CSAskDailyExchange further down declares theme as an
/// int, so the same field name carries different types in different messages.
/// </summary>
public class SCRetBeautyTheme : GameAssumpsit {
    public int result;
    public string theme = string.Empty;
    public int time;
    
    public SCRetBeautyTheme () {
        op = 2713;
    }
}

public class CSAskDailyExchangeTheme : GameAssumpsit {
    public string uid = string.Empty;
    
    public CSAskDailyExchangeTheme () {
        op = 2800;
    }
}

/// <summary>
/// Reply on 2801 to CSAskDailyExchangeTheme on 2800. Its flag is a bool, while SCRetMonthlyContent
/// declares flag as an int.
/// </summary>
public class SCRetDailyExchangeTheme : GameAssumpsit {
    public int result;
    public bool flag;
    public int id;
    /// <summary>
    /// theme and param are separate lists, and nothing in this class keeps their lengths equal.
    /// Code that pairs them by index must check both counts before reading, for example stopping at
    /// the shorter list when theme has 3 entries and param has 2.
    /// </summary>
    public System.Collections.Generic.List<int> theme = new System.Collections.Generic.List<int>();
    public System.Collections.Generic.List<int> param = new System.Collections.Generic.List<int>();
    
    public SCRetDailyExchangeTheme () {
        op = 2801;
    }
}

/// <summary>
/// Sends theme as an int together with uid on 2802. SCRetDailyExchange on 2803 answers with result
/// and stars.
/// </summary>
public class CSAskDailyExchange : GameAssumpsit {
    public int theme;
    public string uid = string.Empty;
    
    public CSAskDailyExchange () {
        op = 2802;
    }
}

public class SCRetDailyExchange : GameAssumpsit {
    public int result;
    public int stars;
    
    public SCRetDailyExchange () {
        op = 2803;
    }
}

/// <summary>
/// Start of the 2900 group. CSAskChallengeAvtInfo on 2900 pairs with SCRetChallengeAvtInfo on 2901,
/// which returns avt, score and times.
/// </summary>
public class CSAskChallengeAvtInfo : GameAssumpsit {
    public string uid = string.Empty;
    
    public CSAskChallengeAvtInfo () {
        op = 2900;
    }
}

public class SCRetChallengeAvtInfo : GameAssumpsit {
    public int result;
    public string avt = string.Empty;
    public int score;
    public int times;
    
    public SCRetChallengeAvtInfo () {
        op = 2901;
    }
}

/// <summary>
/// Sends score, uid, name and avt together on 2902. SCRetChallengeCommitAvt on 2903 carries only
/// result.
/// </summary>
public class CSAskChallengeCommitAvt : GameAssumpsit {
    public int score;
    public string uid = string.Empty;
    public string name = string.Empty;
    public string avt = string.Empty;
    
    public CSAskChallengeCommitAvt () {
        op = 2902;
    }
}

public class SCRetChallengeCommitAvt : GameAssumpsit {
    public int result;
    
    public SCRetChallengeCommitAvt () {
        op = 2903;
    }
}

/// <summary>
/// Request on 2904 with uid and defier strings. Its partner on 2905 is SCRetChallengeResult, so the
/// two class names do not share a suffix.
/// </summary>
public class CSAskChallengeWithSB : GameAssumpsit {
    public string uid = string.Empty;
    public string defier = string.Empty;
    
    public CSAskChallengeWithSB () {
        op = 2904;
    }
}

/// <summary>
/// The s-prefixed sscore and savt sit beside score and avt as separate fields.
/// SCRetHeartMatchResult on 3311 declares the same four names, so changes to one shape may need to
/// be matched in the other.
/// </summary>
public class SCRetChallengeResult : GameAssumpsit {
    public int result;
    public int win;
    public int star;
    public int times;
    public int sscore;
    public int score;
    public string savt = string.Empty;
    public string uid = string.Empty;
    public string avt = string.Empty;
    public string name = string.Empty;
    
    public SCRetChallengeResult () {
        op = 2905;
    }
}

public class CSAskCompetitionTheme : GameAssumpsit {
    public CSAskCompetitionTheme () {
        op = 3000;
    }
}

/// <summary>
/// themes is a list of int ids here, while other messages in the file carry a theme as a single
/// string or int.
/// </summary>
public class SCRetCompetitionTheme : GameAssumpsit {
    public int result;
    public System.Collections.Generic.List<int> themes = new System.Collections.Generic.List<int>();
    
    public SCRetCompetitionTheme () {
        op = 3001;
    }
}

public class CSAskCompetitionCommitScore : GameAssumpsit {
    public int score;
    public string uid = string.Empty;
    public string name = string.Empty;
    
    public CSAskCompetitionCommitScore () {
        op = 3002;
    }
}

public class SCRetCompetitionCommitScore : GameAssumpsit {
    public int result;
    
    public SCRetCompetitionCommitScore () {
        op = 3003;
    }
}

public class CSAskCompetitionRanking : GameAssumpsit {
    public string uid = string.Empty;
    
    public CSAskCompetitionRanking () {
        op = 3004;
    }
}

/// <summary>
/// mineranking is a single int next to the ranking list. SCRetFlashingRanking swaps the naming:
/// there, ranking is the int and the list is called flashingranking.
/// </summary>
public class SCRetCompetitionRanking : GameAssumpsit {
    public int result;
    public int mineranking;
    public System.Collections.Generic.List<LadiesCompetitionScore> ranking = new System.Collections.Generic.List<LadiesCompetitionScore>();
    
    public SCRetCompetitionRanking () {
        op = 3005;
    }
}

/// <summary>
/// Request on 3100 with the same four fields, score, uid, name and avt, as CSAskChallengeCommitAvt
/// on 2902.
/// </summary>
public class CSAskJoinFlashing : GameAssumpsit {
    public int score;
    public string uid = string.Empty;
    public string name = string.Empty;
    public string avt = string.Empty;
    
    public CSAskJoinFlashing () {
        op = 3100;
    }
}

public class SCRetJoinFlashing : GameAssumpsit {
    public int result;
    
    public SCRetJoinFlashing () {
        op = 3101;
    }
}

public class CSAskFlashingRanking : GameAssumpsit {
    public string uid = string.Empty;
    
    public CSAskFlashingRanking () {
        op = 3102;
    }
}

public class SCRetFlashingRanking : GameAssumpsit {
    public int result;
    /// <summary>
    /// In this class ranking is an int, not a list. Code moving between the ranking replies must
    /// not assume the name always refers to a collection.
    /// </summary>
    public int ranking;
    public System.Collections.Generic.List<LadiesFlashingScore> flashingranking = new System.Collections.Generic.List<LadiesFlashingScore>();
    
    public SCRetFlashingRanking () {
        op = 3103;
    }
}

/// <summary>
/// Field-less request on 3104. Its reply on 3105 returns the list under the name ranking, unlike
/// the 3103 reply.
/// </summary>
public class CSAskLastFlashingRanking : GameAssumpsit {
    public CSAskLastFlashingRanking () {
        op = 3104;
    }
}

public class SCRetLastFlashingRanking : GameAssumpsit {
    public int result;
    public System.Collections.Generic.List<LadiesFlashingScore> ranking = new System.Collections.Generic.List<LadiesFlashingScore>();
    
    public SCRetLastFlashingRanking () {
        op = 3105;
    }
}

public class CSAskStoreContent : GameAssumpsit {
    public CSAskStoreContent () {
        op = 3200;
    }
}

/// <summary>
/// Reply on 3201 with two separate lists: ltGoods of LadiesStoreGoods and ltPay of RMBGoodsCtx.
/// </summary>
public class SCRetStoreContent : GameAssumpsit {
    /// <summary>
    /// Starts at 2 rather than the 0 most result fields here default to, so an instance whose
    /// result is never assigned reports 2. SCRetGetSuitPrize, SCRetInvestExe and
    /// SCRetPurchaseForGem share this default.
    /// </summary>
    public int result = 2;
    public System.Collections.Generic.List<LadiesStoreGoods> ltGoods = new System.Collections.Generic.List<LadiesStoreGoods>();
    public System.Collections.Generic.List<RMBGoodsCtx> ltPay = new System.Collections.Generic.List<RMBGoodsCtx>();
    
    public SCRetStoreContent () {
        op = 3201;
    }
}

/// <summary>
/// Request on 3202 with an int iid and uid. The reply on 3203 returns currency, price and a list of
/// ItemDesc entries.
/// </summary>
public class CSAskStoreBuy : GameAssumpsit {
    public int iid;
    public string uid = string.Empty;
    
    public CSAskStoreBuy () {
        op = 3202;
    }
}

public class SCRetStoreBuy : GameAssumpsit {
    public int result;
    public int currency;
    public int price;
    public System.Collections.Generic.List<ItemDesc> item = new System.Collections.Generic.List<ItemDesc>();
    
    public SCRetStoreBuy () {
        op = 3203;
    }
}

/// <summary>
/// Declared first among the heart arena classes, but it uses code 3318 and its reply uses 3319,
/// after the 3300 to 3317 codes of the rest of the group.
/// </summary>
public class CSAskHeartArenaMatchInfo : GameAssumpsit {
    public CSAskHeartArenaMatchInfo () {
        op = 3318;
    }
}

/// <summary>
/// Carries type and cost but no result field, unlike most replies in the file.
/// </summary>
public class SCRetHeartArenaMatchInfo : GameAssumpsit {
    public int type;
    public int cost;
    
    public SCRetHeartArenaMatchInfo () {
        op = 3319;
    }
}

public class CSAskJoinHeartMatch : GameAssumpsit {
    public string uid = string.Empty;
    
    public CSAskJoinHeartMatch () {
        op = 3300;
    }
}

/// <summary>
/// Reply on 3301. The token field name appears again on CSAskHeartArenaNewPrize,
/// CSAskSearchHeartMatch, CSAskCommitHeartMatchScore, CSAskGetHeartArenaPrize and
/// CSAskHeartArenaAgain, so a change to its type reaches all five.
/// </summary>
public class SCRetJoinHeartMatch : GameAssumpsit {
    public int result;
    public int cost;
    public int honor;
    public string token = string.Empty;
    public System.Collections.Generic.List<int> gems = new System.Collections.Generic.List<int>();
    public System.Collections.Generic.List<int> cloth = new System.Collections.Generic.List<int>();
    
    public SCRetJoinHeartMatch () {
        op = 3301;
    }
}

public class CSAskHeartArenaNewPrize : GameAssumpsit {
    public string uid = string.Empty;
    public string token = string.Empty;
    
    public CSAskHeartArenaNewPrize () {
        op = 3304;
    }
}

/// <summary>
/// Here gems and cloth are lists of int, while SCRetGetHeartArenaPrize on 3315 carries gems and
/// cloth as single ints.
/// </summary>
public class SCRetHeartArenaNewPrize : GameAssumpsit {
    public int result;
    public int rgems;
    public System.Collections.Generic.List<int> gems = new System.Collections.Generic.List<int>();
    public System.Collections.Generic.List<int> cloth = new System.Collections.Generic.List<int>();
    
    public SCRetHeartArenaNewPrize () {
        op = 3305;
    }
}

/// <summary>
/// Sends time, uid and token on 3306. The reply on 3307 returns a match string that
/// CSAskCommitHeartMatchScore and CSAskHeartArenaMatchResult also carry.
/// </summary>
public class CSAskSearchHeartMatch : GameAssumpsit {
    public int time;
    public string uid = string.Empty;
    public string token = string.Empty;
    
    public CSAskSearchHeartMatch () {
        op = 3306;
    }
}

/// <summary>
/// Reply on 3307 with match, opponent-style fields (score, honor, uid, name) and both a theme
/// string and a themeid int.
/// </summary>
public class SCRetSearchHeartMatch : GameAssumpsit {
    public int result;
    public string match = string.Empty;
    public int score;
    public int honor;
    public string uid = string.Empty;
    public string name = string.Empty;
    public string theme = string.Empty;
    public int themeid;
    /// <summary>
    /// Has no initializer, so it is null on a new instance, unlike most lists in the file. Code
    /// must check for null before reading Count or looping.
    /// </summary>
    public System.Collections.Generic.List<int> cloths;
    
    public SCRetSearchHeartMatch () {
        op = 3307;
    }
}

/// <summary>
/// Request on 3308. The reply class on 3309 is named SCRetHeartArenaCommitResult, not after this
/// request.
/// </summary>
public class CSAskCommitHeartMatchScore : GameAssumpsit {
    public string match = string.Empty;
    public string uid = string.Empty;
    public string token = string.Empty;
    public string avt = string.Empty;
    public int themeid;
    
    public CSAskCommitHeartMatchScore () {
        op = 3308;
    }
}

public class SCRetHeartArenaCommitResult : GameAssumpsit {
    public int result;
    
    public SCRetHeartArenaCommitResult () {
        op = 3309;
    }
}

/// <summary>
/// Sends uid and match on 3310 without a token, unlike the other heart arena requests after the
/// join step.
/// </summary>
public class CSAskHeartArenaMatchResult : GameAssumpsit {
    public string uid = string.Empty;
    public string match = string.Empty;
    
    public CSAskHeartArenaMatchResult () {
        op = 3310;
    }
}

/// <summary>
/// succ is an int, not a bool, so any non-zero value passes a != 0 test. The reply also repeats
/// theme as a string.
/// </summary>
public class SCRetHeartMatchResult : GameAssumpsit {
    public int result;
    public int succ;
    public int money;
    public int score;
    public int sscore;
    public string theme = string.Empty;
    public string uid = string.Empty;
    public string name = string.Empty;
    public string avt = string.Empty;
    public string savt = string.Empty;
    
    public SCRetHeartMatchResult () {
        op = 3311;
    }
}

public class CSAskHeartArenaRanking : GameAssumpsit {
    public string uid = string.Empty;
    
    public CSAskHeartArenaRanking () {
        op = 3312;
    }
}

public class SCRetHeartArenaRanking : GameAssumpsit {
    public int result;
    public System.Collections.Generic.List<LadiesHeartArenaRankingScore> ranking = new System.Collections.Generic.List<LadiesHeartArenaRankingScore>();
    
    public SCRetHeartArenaRanking () {
        op = 3313;
    }
}

/// <summary>
/// Request on 3314 that sends a score alongside uid and token.
/// </summary>
public class CSAskGetHeartArenaPrize : GameAssumpsit {
    public int score;
    public string uid = string.Empty;
    public string token = string.Empty;
    
    public CSAskGetHeartArenaPrize () {
        op = 3314;
    }
}

public class SCRetGetHeartArenaPrize : GameAssumpsit {
    public int result;
    public int gems;
    public int cloth;
    
    public SCRetGetHeartArenaPrize () {
        op = 3315;
    }
}

/// <summary>
/// Request on 3316 with uid and token. SCRetHeartArenaAgain on 3317 returns result and a single gem
/// int.
/// </summary>
public class CSAskHeartArenaAgain : GameAssumpsit {
    public string uid = string.Empty;
    public string token = string.Empty;
    
    public CSAskHeartArenaAgain () {
        op = 3316;
    }
}

public class SCRetHeartArenaAgain : GameAssumpsit {
    public int result;
    public int gem;
    
    public SCRetHeartArenaAgain () {
        op = 3317;
    }
}

public class CSAskAnnouncement : GameAssumpsit {
    public CSAskAnnouncement () {
        op = 3400;
    }
}

/// <summary>
/// ctx holds LadiesAnnouncement entries and starts empty, so a reply with no announcements has
/// Count 0 rather than a null list.
/// </summary>
public class SCRetAnnouncement : GameAssumpsit {
    public int result;
    public System.Collections.Generic.List<LadiesAnnouncement> ctx = new System.Collections.Generic.List<LadiesAnnouncement>();
    
    public SCRetAnnouncement () {
        op = 3401;
    }
}

public class CSAskMonthlyContent : GameAssumpsit {
    public CSAskMonthlyContent () {
        op = 3500;
    }
}

/// <summary>
/// days and flag are plain ints. ctx lists LadiesMonthlyAttendCtx entries and starts empty.
/// </summary>
public class SCRetMonthlyContent : GameAssumpsit {
    public int result;
    public int days;
    public int flag;
    public System.Collections.Generic.List<LadiesMonthlyAttendCtx> ctx = new System.Collections.Generic.List<LadiesMonthlyAttendCtx>();
    
    public SCRetMonthlyContent () {
        op = 3501;
    }
}

public class CSAskMonthlyAttend : GameAssumpsit {
    public CSAskMonthlyAttend () {
        op = 3502;
    }
}

/// <summary>
/// The class name is spelled Montyly; code that searches for the Monthly spelling will not find
/// this 3503 reply.
/// </summary>
public class SCRetMontylyAttend : GameAssumpsit {
    public int result;
    public int day;
    public int vipgem;
    /// <summary>
    /// Created eagerly, so item is never null on a new instance. Each single ItemDesc field in this
    /// file is set up the same way.
    /// </summary>
    public ItemDesc item = new ItemDesc();
    
    public SCRetMontylyAttend () {
        op = 3503;
    }
}

/// <summary>
/// Request on 3504 naming a day. Its reply on 3505 echoes day and adds cost and item.
/// </summary>
public class CSAskMonthlyReAttend : GameAssumpsit {
    public int day;
    public string uid = string.Empty;
    
    public CSAskMonthlyReAttend () {
        op = 3504;
    }
}

public class SCRetMonthlyReAttend : GameAssumpsit {
    public int result;
    public int day;
    public int cost;
    public ItemDesc item = new ItemDesc();
    
    public SCRetMonthlyReAttend () {
        op = 3505;
    }
}

public class CSAskDwarfTreasureCtx : GameAssumpsit {
    public CSAskDwarfTreasureCtx () {
        op = 3700;
    }
}

/// <summary>
/// Reply on 3701 with a list of DwarfTreasureCtx entries. CSAskExchangeDwarfTreasure on 3702 then
/// sends an int id with uid.
/// </summary>
public class SCRetDwarfTreasureCtx : GameAssumpsit {
    public int result;
    public System.Collections.Generic.List<DwarfTreasureCtx> ctx = new System.Collections.Generic.List<DwarfTreasureCtx>();
    
    public SCRetDwarfTreasureCtx () {
        op = 3701;
    }
}

public class CSAskExchangeDwarfTreasure : GameAssumpsit {
    public int id;
    public string uid = string.Empty;
    
    public CSAskExchangeDwarfTreasure () {
        op = 3702;
    }
}

public class SCRetExchangeDwarfTreasure : GameAssumpsit {
    public int result;
    public int cloth;
    public int cost;
    
    public SCRetExchangeDwarfTreasure () {
        op = 3703;
    }
}

public class CSAskAchieveInitialize : GameAssumpsit {
    public string uid = string.Empty;
    
    public CSAskAchieveInitialize () {
        op = 3800;
    }
}

/// <summary>
/// Reply on 3801 with a list of LadiesAchieveStatus entries plus a fixed int array.
/// </summary>
public class SCRetAchieveInitialize : GameAssumpsit {
    public int result;
    public System.Collections.Generic.List<LadiesAchieveStatus> infos = new System.Collections.Generic.List<LadiesAchieveStatus>();
    /// <summary>
    /// Allocated with 44 zeroed slots, so indexes 0 to 43 can be read before anything is written.
    /// Assigning a different array replaces that length, and index 44 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public int[] cens = new int[44];
    
    public SCRetAchieveInitialize () {
        op = 3801;
    }
}

/// <summary>
/// Sends aid on 3802. SCRetGetAchievePrize on 3803 echoes aid with a single item.
/// </summary>
public class CSAskGetAchievePrize : GameAssumpsit {
    public int aid;
    public string uid = string.Empty;
    
    public CSAskGetAchievePrize () {
        op = 3802;
    }
}

public class SCRetGetAchievePrize : GameAssumpsit {
    public int result;
    public int aid;
    public ItemDesc item = new ItemDesc();
    
    public SCRetGetAchievePrize () {
        op = 3803;
    }
}

/// <summary>
/// Hornor in the name is spelled as it stands. The class pairs on 3804 and 3805 with
/// SCRetSuitHornorInitialize.
/// </summary>
public class CSAskSuitHornorInitialize : GameAssumpsit {
    public string uid = string.Empty;
    
    public CSAskSuitHornorInitialize () {
        op = 3804;
    }
}

public class SCRetSuitHornorInitialize : GameAssumpsit {
    public int result;
    public System.Collections.Generic.List<LadiesAchieveSuitStatus> info = new System.Collections.Generic.List<LadiesAchieveSuitStatus>();
    
    public SCRetSuitHornorInitialize () {
        op = 3805;
    }
}

public class CSAskGetSuitPrize : GameAssumpsit {
    public int sid;
    public string uid = string.Empty;
    
    public CSAskGetSuitPrize () {
        op = 3806;
    }
}

/// <summary>
/// Echoes sid and carries result defaulting to 2, like SCRetStoreContent.
/// </summary>
public class SCRetGetSuitPrize : GameAssumpsit {
    public int sid;
    public int result = 2;
    public ItemDesc item = new ItemDesc();
    
    public SCRetGetSuitPrize () {
        op = 3807;
    }
}

public class CSAskClothDepotInitialize : GameAssumpsit {
    public string uid = string.Empty;
    
    public CSAskClothDepotInitialize () {
        op = 3900;
    }
}

/// <summary>
/// Reply on 3901 with two lists, info of LadiesAsset and sale of LadiesClothSale, both starting
/// empty.
/// </summary>
public class SCRetClothDepotInitialize : GameAssumpsit {
    public int result;
    public System.Collections.Generic.List<LadiesAsset> info = new System.Collections.Generic.List<LadiesAsset>();
    public System.Collections.Generic.List<LadiesClothSale> sale = new System.Collections.Generic.List<LadiesClothSale>();
    
    public SCRetClothDepotInitialize () {
        op = 3901;
    }
}

/// <summary>
/// Declared before CSAskBuyDepotCloth but uses 3904 against that class's 3902, so file order does
/// not follow code order here.
/// </summary>
public class CSAskClothSalePrize : GameAssumpsit {
    public int cloth;
    public string uid = string.Empty;
    
    public CSAskClothSalePrize () {
        op = 3904;
    }
}

public class SCRetClothSalePrize : GameAssumpsit {
    public int result;
    public int cloth;
    public int type;
    public int param;
    
    public SCRetClothSalePrize () {
        op = 3905;
    }
}

/// <summary>
/// Sends cloth, vip and info without a uid, unlike most requests in this group.
/// </summary>
public class CSAskBuyDepotCloth : GameAssumpsit {
    public int cloth;
    public int vip;
    /// <summary>
    /// Has no initializer, so it holds ClothProgmoCtx's default value until set.
    /// </summary>
    public ClothProgmoCtx info;
    
    public CSAskBuyDepotCloth () {
        op = 3902;
    }
}

/// <summary>
/// cost is an ItemDesc rather than an int, unlike the int cost fields elsewhere in the file.
/// </summary>
public class SCRetBuyDepotCloth : GameAssumpsit {
    public int result;
    public int cloth;
    public ItemDesc cost = new ItemDesc();
    
    public SCRetBuyDepotCloth () {
        op = 3903;
    }
}
/// <summary>
/// The class name is spelled Initialze while its 4001 reply is SCRetMaterialDepotInitialize, so a
/// search for one spelling misses the other.
/// </summary>
public class CSAskMaterialDepotInitialze : GameAssumpsit {
    public string uid = string.Empty;
    
    public CSAskMaterialDepotInitialze () {
        op = 4000;
    }
}

public class SCRetMaterialDepotInitialize : GameAssumpsit {
    public int result;
    public System.Collections.Generic.List<LadiesAsset> info = new System.Collections.Generic.List<LadiesAsset>();
    
    public SCRetMaterialDepotInitialize () {
        op = 4001;
    }
}
public class CSAskMagicRoomInitialize : GameAssumpsit {
    public string uid = string.Empty;
    
    public CSAskMagicRoomInitialize () {
        op = 4100;
    }
}

/// <summary>
/// Three groups of three ints follow one naming pattern: for each prefix there is a free value, a
/// plain value and a max value, all defaulting to 0.
/// </summary>
public class SCRetMagicRoomInitialize : GameAssumpsit {
    public int result;
    public int freemi;
    public int mi;
    public int mimax;
    public int freeme;
    public int me;
    public int memax;
    public int freeha;
    public int ha;
    public int hamax;
    /// <summary>
    /// Keyed by int. MagicCostInfo also carries its own id, and nothing here forces the dictionary
    /// key to equal that id, so code that looks up by one should not assume the other matches.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, MagicCostInfo> costinfo = new System.Collections.Generic.Dictionary<int, MagicCostInfo>();
    
    public SCRetMagicRoomInitialize () {
        op = 4101;
    }
}

/// <summary>
/// Plain data holder with no base class and no op code, used only as the value type of costinfo
/// above.
/// </summary>
public class MagicCostInfo {
    public int id;
    public int micost;
    public int mengcost;
    public int huancost;
    
    public MagicCostInfo () {
    }
}

public class CSAskMagicRoomExeMI : GameAssumpsit {
    public string uid = string.Empty;
    
    public CSAskMagicRoomExeMI () {
        op = 4102;
    }
}

public class SCRetMagicRoomExeMI : GameAssumpsit {
    public int result;
    public int time;
    public int cost;
    public ItemDesc item = new ItemDesc();
    
    public SCRetMagicRoomExeMI () {
        op = 4103;
    }
}

/// <summary>
/// Sends a hits count on 4104. Its reply on 4105 returns prizes as a list, while the 4103 and 4107
/// replies each return a single ItemDesc.
/// </summary>
public class CSAskMagicRoomExeMeng : GameAssumpsit {
    public int hits;
    public string uid = string.Empty;
    
    public CSAskMagicRoomExeMeng () {
        op = 4104;
    }
}

public class SCRetMagicRoomExeMeng : GameAssumpsit {
    public int result;
    public int cost;
    public System.Collections.Generic.List<ItemDesc> prizes = new System.Collections.Generic.List<ItemDesc>();
    
    public SCRetMagicRoomExeMeng () {
        op = 4105;
    }
}

public class CSAskMagicRoomExeHuan : GameAssumpsit {
    public string uid = string.Empty;
    
    public CSAskMagicRoomExeHuan () {
        op = 4106;
    }
}

/// <summary>
/// Reply on 4107 with time, gen and a single prize ItemDesc.
/// </summary>
public class SCRetMagicRoomExeHuan : GameAssumpsit {
    public int result;
    public int time;
    public int gen;
    public ItemDesc prize = new ItemDesc();
    
    public SCRetMagicRoomExeHuan () {
        op = 4107;
    }
}

public class CSAskShopDailyMission : GameAssumpsit {
    public string uid = string.Empty;
    
    public CSAskShopDailyMission () {
        op = 4206;
    }
}

/// <summary>
/// The shop daily mission group uses codes 4206 to 4213, after the 4200 to 4205 order mission codes
/// that are declared below it.
/// </summary>
public class SCRetShopDailyMission : GameAssumpsit {
    public int result;
    /// <summary>
    /// Typed as System.Array with no initializer, so it is null until assigned and its element type
    /// is not fixed here; readers must cast each element. SCRetShopDailyMissionPrize,
    /// CSRetShopDailyClearCD and CSRetShopDailyRefresh declare orders the same way.
    /// </summary>
    public System.Array orders;
    public int superOrder;
    public int freshcast;
    public int cdcast;
    public int cdsum;
    
    public SCRetShopDailyMission () {
        op = 4207;
    }
}

public class CSAskShopDailyMissionPrize : GameAssumpsit {
    /// <summary>
    /// Has no initializer, so it is null on a new instance. Callers must assign a list before
    /// adding entries to it.
    /// </summary>
    public System.Collections.Generic.List<OrderClothInfo> cloth;
    public int order;
    public string uid = string.Empty;
    
    public CSAskShopDailyMissionPrize () {
        op = 4208;
    }
}

/// <summary>
/// Plain id and num pair with no op code, used as the element type of
/// CSAskShopDailyMissionPrize.cloth.
/// </summary>
public class OrderClothInfo{
    public int id;
    public int num;
    
    public OrderClothInfo(){}
}

public class SCRetShopDailyMissionPrize : GameAssumpsit {
    public int result;
    public int sgold;
    public System.Collections.Generic.List<ItemDesc> prize = new System.Collections.Generic.List<ItemDesc>();
    public System.Array orders;
    public int superOrder;
    
    public SCRetShopDailyMissionPrize () {
        op = 4209;
    }
}

public class CSAskShopOrderMissionInit : GameAssumpsit {
    public string uid = string.Empty;
    
    public CSAskShopOrderMissionInit () {
        op = 4200;
    }
}

/// <summary>
/// Here orders is a List of int that starts empty, unlike the System.Array orders fields in the
/// daily mission replies.
/// </summary>
public class SCRetShopOrderMissionInit : GameAssumpsit {
    public int result;
    public System.Collections.Generic.List<int> orders = new System.Collections.Generic.List<int>();
    
    public SCRetShopOrderMissionInit () {
        op = 4201;
    }
}

public class CSAskFinishShopOrderMission : GameAssumpsit {
    public int order;
    public int cloth;
    public string uid = string.Empty;
    
    public CSAskFinishShopOrderMission () {
        op = 4202;
    }
}

/// <summary>
/// gold is a list of ItemDesc, not an int, and flag is an int.
/// </summary>
public class SCRetFinishShopOrderMission : GameAssumpsit {
    public int result;
    public int order;
    public int cloth;
    public System.Collections.Generic.List<ItemDesc> gold = new System.Collections.Generic.List<ItemDesc>();
    public int flag;
    
    public SCRetFinishShopOrderMission () {
        op = 4203;
    }
}

/// <summary>
/// Declares no fields, and its 4205 reply declares none either, so the reply has no result to
/// check.
/// </summary>
public class CSAskShopOrderCancle : GameAssumpsit {
    public CSAskShopOrderCancle () {
        op = 4204;
    }
}

public class SCRetShopOrderCancle : GameAssumpsit {
    public SCRetShopOrderCancle () {
        op = 4205;
    }
}

public class CSAskShopDailyClearCD : GameAssumpsit{
    public int orderIndex;
    
    public CSAskShopDailyClearCD () {
        op = 4210;
    }
}

/// <summary>
/// Despite the CSRet prefix, it takes the odd code 4211 after CSAskShopDailyClearCD's 4210, the
/// slot SCRet classes fill elsewhere. CSRetShopDailyRefresh does the same with 4213.
/// </summary>
public class CSRetShopDailyClearCD : GameAssumpsit{
    public int result;
    public System.Array orders;
    public int gem;
    
    public CSRetShopDailyClearCD(){
        op = 4211;
    }
}

public class CSAskShopDailyRefresh : GameAssumpsit{
    public CSAskShopDailyRefresh () {
        op = 4212;
    }
}

public class CSRetShopDailyRefresh : GameAssumpsit{
    public int result;
    public System.Array orders;
    public int gem;
    
    public CSRetShopDailyRefresh(){
        op = 4213;
    }
}

public class CSAskBStreetInfo : GameAssumpsit {
    public string uid = string.Empty;
    
    public CSAskBStreetInfo () {
        op = 4300;
    }
}

/// <summary>
/// street is a list of int that starts empty.
/// </summary>
public class SCRetBStreetInfo : GameAssumpsit {
    public int result;
    public System.Collections.Generic.List<int> street = new System.Collections.Generic.List<int>();
    
    public SCRetBStreetInfo () {
        op = 4301;
    }
}

public class CSAskBStreetShopping : GameAssumpsit {
    public int street;
    public string uid = string.Empty;
    
    public CSAskBStreetShopping () {
        op = 4302;
    }
}

/// <summary>
/// Carries no result field; lucky, a prize list and power are its only data.
/// </summary>
public class SCRetBStreetShopping : GameAssumpsit {
    public int lucky;
    public System.Collections.Generic.List<ItemDesc> prize = new System.Collections.Generic.List<ItemDesc>();
    public int power;
    
    public SCRetBStreetShopping () {
        op = 4303;
    }
}

/// <summary>
/// Sends only street, with no uid, unlike CSAskBStreetShopping on 4302.
/// </summary>
public class CSAskBStreetTenShopping : GameAssumpsit {
    public int street;
    
    public CSAskBStreetTenShopping () {
        op = 4304;
    }
}

/// <summary>
/// Compared with the 4303 reply, it has no lucky field and no result field.
/// </summary>
public class SCRetBStreetTenShopping : GameAssumpsit {
    public System.Collections.Generic.List<ItemDesc> prize = new System.Collections.Generic.List<ItemDesc>();
    public int power;
    
    public SCRetBStreetTenShopping () {
        op = 4305;
    }
}

public class CSAskMakeCloth : GameAssumpsit {
    public int recipe;
    public int lucky;
    public string uid = string.Empty;
    
    public CSAskMakeCloth () {
        op = 4400;
    }
}

/// <summary>
/// flag is a bool here, next to cloth and gold ints.
/// </summary>
public class SCRetMakeCloth : GameAssumpsit {
    public int result;
    public bool flag;
    public int cloth;
    public int gold;
    
    public SCRetMakeCloth () {
        op = 4401;
    }
}

/// <summary>
/// This request carries an ItemDesc prize and a times count along with uid. The 4501 reply returns
/// gems and a prize ItemDesc of its own.
/// </summary>
public class CSAskMissionSEvaLotto : GameAssumpsit {
    public string uid = string.Empty;
    public ItemDesc prize = new ItemDesc();
    public int times;
    
    public CSAskMissionSEvaLotto () {
        op = 4500;
    }
}

public class SCRetMissionSEvaLotto : GameAssumpsit {
    public int result;
    public int gems;
    public ItemDesc prize = new ItemDesc();
    
    public SCRetMissionSEvaLotto () {
        op = 4501;
    }
}

/// <summary>
/// types and paramlist are separate lists with no length rule in this class. Code pairing them by
/// index must bound the loop by both counts.
/// </summary>
public class CSAskMissionSEvaLottoBatch : GameAssumpsit {
    public System.Collections.Generic.List<int> types = new System.Collections.Generic.List<int>();
    public System.Collections.Generic.List<int> paramlist = new System.Collections.Generic.List<int>();
    
    public CSAskMissionSEvaLottoBatch () {
        op = 4502;
    }
}

public class SCRetMissionSEvaLottoBatch : GameAssumpsit {
    public int result;
    public int gold;
    public System.Collections.Generic.List<ItemDesc> prizes = new System.Collections.Generic.List<ItemDesc>();
    
    public SCRetMissionSEvaLottoBatch () {
        op = 4503;
    }
}

public class CSAskBeautySalonChangeAvt : GameAssumpsit {
    public int eye;
    public int mouth;
    public int adorn;
    public string uid = string.Empty;
    
    public CSAskBeautySalonChangeAvt () {
        op = 4600;
    }
}

/// <summary>
/// Echoes eye, mouth and adorn beside result, mirroring the three ints of the 4600 request.
/// </summary>
public class SCRetBeautySalonChangeAvt : GameAssumpsit {
    public int result;
    public int eye;
    public int mouth;
    public int adorn;
    
    public SCRetBeautySalonChangeAvt () {
        op = 4601;
    }
}

/// <summary>
/// Sends a power value on 4700. The 4701 reply returns result and power.
/// </summary>
public class CSAskCommitPowerRecover : GameAssumpsit {
    public int power;
    public string uid = string.Empty;
    
    public CSAskCommitPowerRecover () {
        op = 4700;
    }
}

public class SCRetCommitPowerRecover : GameAssumpsit {
    public int result;
    public int power;
    
    public SCRetCommitPowerRecover () {
        op = 4701;
    }
}

public class CSAskInvestContent : GameAssumpsit {
    public CSAskInvestContent () {
        op = 4800;
    }
}

/// <summary>
/// prizes is allocated with 5 zeroed slots, so indexes 0 to 4 can be read at once.
/// </summary>
public class SCRetInvestContent : GameAssumpsit {
    public int result;
    public int time;
    public int[] prizes = new int[5];
    
    public SCRetInvestContent () {
        op = 4801;
    }
}

public class CSAskInvestExe :GameAssumpsit {
    public CSAskInvestExe () {
        op = 4802;
    }
}

/// <summary>
/// result starts at 2, as in SCRetStoreContent, next to times and gems.
/// </summary>
public class SCRetInvestExe : GameAssumpsit {
    public int result = 2;
    public int times;
    public int gems;
    
    public SCRetInvestExe () {
        op = 4803;
    }
}

public class CSAskMissionGift : GameAssumpsit {
    public string uid = string.Empty;
    
    public CSAskMissionGift () {
        op = 4900;
    }
}

public class SCRetMissionGift : GameAssumpsit {
    public int result;
    /// <summary>
    /// mask is a plain int. This class defines no layout for its bits, and SCRetGetMissionGift on
    /// 4903 carries a mask of the same name.
    /// </summary>
    public int mask;
    /// <summary>
    /// Allocated with 6 slots, each holding MissionGift's default value until an element is
    /// assigned.
    /// </summary>
    public MissionGift[] prize = new MissionGift[6];
    
    public SCRetMissionGift () {
        op = 4901;
    }
}

/// <summary>
/// Sends a part number on 4902 and no uid.
/// </summary>
public class CSAskGetMissionGift : GameAssumpsit {
    public int part;
    
    public CSAskGetMissionGift () {
        op = 4902;
    }
}

public class SCRetGetMissionGift : GameAssumpsit {
    public int result;
    public int mask;
    public int cloth;
    
    public SCRetGetMissionGift () {
        op = 4903;
    }
}

public class CSAskEnlivenContent : GameAssumpsit {
    public string uid = string.Empty;
    
    public CSAskEnlivenContent () {
        op = 5000;
    }
}

public class SCRetEnlivenContent : GameAssumpsit {
    public int result;
    public int val;
    /// <summary>
    /// Allocated with 12 zeroed slots, so indexes 0 to 11 are valid before any assignment. val and
    /// prize are separate ints beside it.
    /// </summary>
    public int[] status = new int[12];
    public int prize;
    
    public SCRetEnlivenContent () {
        op = 5001;
    }
}

/// <summary>
/// Request on 5004 with a prize int. Its 5005 reply echoes prize and adds a prizes list.
/// </summary>
public class CSAskEnlivenPrize : GameAssumpsit {
    public int prize;
    public string uid = string.Empty;
    
    public CSAskEnlivenPrize () {
        op = 5004;
    }
}

public class SCRetEnlivenPrize : GameAssumpsit {
    public int result;
    public int prize;
    public System.Collections.Generic.List<ItemDesc> prizes = new System.Collections.Generic.List<ItemDesc>();
    
    public SCRetEnlivenPrize () {
        op = 5005;
    }
}

/// <summary>
/// First of three purchase pairs on 5100 to 5105, one each for power, gem and gold. Each request
/// sends one amount with uid.
/// </summary>
public class CSAskPurchaseForPower : GameAssumpsit {
    public int power;
    public string uid = string.Empty;
    
    public CSAskPurchaseForPower () {
        op = 5100;
    }
}

public class SCRetPurchaseForPower : GameAssumpsit {
    public int result;
    public int gems;
    public int power;
    
    public SCRetPurchaseForPower () {
        op = 5101;
    }
}

public class CSAskPurchaseForGem : GameAssumpsit {
    public int gems;
    public string uid = string.Empty;
    
    public CSAskPurchaseForGem () {
        op = 5102;
    }
}

public class SCRetPurchaseForGem : GameAssumpsit {
    /// <summary>
    /// result starts at 2 here, while the power and gold replies start at 0.
    /// </summary>
    public int result = 2;
    public int gems;
    
    public SCRetPurchaseForGem () {
        op = 5103;
    }
}

public class CSAskPurchaseForGold : GameAssumpsit {
    public int gold;
    public string uid = string.Empty;
    
    public CSAskPurchaseForGold () {
        op = 5104;
    }
}

public class SCRetPurchaseForGold : GameAssumpsit {
    public int result;
    public int gems;
    public int gold;
    
    public SCRetPurchaseForGold () {
        op = 5105;
    }
}

public class CSAskPlatformShare : GameAssumpsit {
	public string uid = string.Empty;

	public CSAskPlatformShare () {
		op = 5200;
	}
}
/// <summary>
/// Named with an SCAsk prefix and the spelling Platfrom, yet it holds the reply code 5201 after
/// CSAskPlatformShare's 5200.
/// </summary>
public class SCAskPlatfromShare : GameAssumpsit {
	public int result;
	public int times;
	public int gem;

	public SCAskPlatfromShare()	{
		op = 5201;
	}
}

/// <summary>
/// code starts as string.Empty, so an unset request sends a zero-length code rather than null.
/// </summary>
public class CSAskUseDCode : GameAssumpsit {
    public string code = string.Empty;
    
    public CSAskUseDCode () {
        op = 5202;
    }
}

/// <summary>
/// Carries only a prizes list, with no result field.
/// </summary>
public class SCRetUseDCode : GameAssumpsit {
    public System.Collections.Generic.List<ItemDesc> prizes = new System.Collections.Generic.List<ItemDesc>();

	public SCRetUseDCode()	{
		op = 5203;
	}
}

/// <summary>
/// Uses code 8888, well outside the surrounding 5200 range. strOrdreID has no initializer, so
/// unlike the other strings in the file it is null until assigned.
/// </summary>
public class CSAskPayRMB : GameAssumpsit {
	public string strOrdreID;
	public int rmb;
	public int goodsid;
	public int num;
	public CSAskPayRMB() {
		op = 8888;
	}

}

/// <summary>
/// Reply on 8889. oncelist is a list of int that starts empty, next to the prizes list.
/// </summary>
public class SCRetPayRMB : GameAssumpsit {
	public int gem;
	public int rmb;
	public int goodsid;
	public int pay;
	public System.Collections.Generic.List<ItemDesc> prizes = new System.Collections.Generic.List<ItemDesc>();
	public System.Collections.Generic.List<int> oncelist = new System.Collections.Generic.List<int>();

	public SCRetPayRMB()	{
		op = 8889;
	}
	
}

public class CSAskBuyClothRoomBG : GameAssumpsit {
    public int id;
    
    public CSAskBuyClothRoomBG () {
        op = 5204;
    }
}

/// <summary>
/// Reply on 5205 that echoes id and returns gold and gem ints.
/// </summary>
public class SCRetBuyClothRoomBG : GameAssumpsit {
    public int id;
    public int gold;
    public int gem;

    public SCRetBuyClothRoomBG () {
        op = 5205;
    }
}

/// <summary>
/// Request on 5206. Its 5207 reply echoes id only.
/// </summary>
public class CSAskModifyClothRoomBG : GameAssumpsit {
    public int id;
    
    public CSAskModifyClothRoomBG () {
        op = 5206;
    }
}

public class SCRetModifyClothRoomBG : GameAssumpsit {
    public int id;

    public SCRetModifyClothRoomBG () {
        op = 5207;
    }
}

/// <summary>
/// Field-less request on 5208. The coil bank level-up and prize requests follow on 5210 and 5212,
/// each sending an lv.
/// </summary>
public class CSAskCoilBankInit : GameAssumpsit {
    public CSAskCoilBankInit () {
        op = 5208;
    }
}

public class CSAskCoilBankLevUp : GameAssumpsit {
    public int lv;

    public CSAskCoilBankLevUp () {
        op = 5210;
    }
}

public class CSAskCoilBankPrize : GameAssumpsit {
    public int lv;

    public CSAskCoilBankPrize () {
        op = 5212;
    }
}

/// <summary>
/// Reply on 5213 with money and gems and the p-prefixed pmoney and pgems as separate ints.
/// </summary>
public class SCRetCoilBankPrize : GameAssumpsit {
    public int money;
    public int gems;
    public int pmoney;
    public int pgems;

    public SCRetCoilBankPrize () {
        op = 5213;
    }
}

public class CSAskVipCardInfo : GameAssumpsit {
    public CSAskVipCardInfo () {
        op = 5214;
    }
}

/// <summary>
/// Reply on 5215 with vipCardDay and vipCardReward ints, both defaulting to 0.
/// </summary>
public class SCRetVipCardInfo : GameAssumpsit {
    public int vipCardDay;
    public int vipCardReward;

    public SCRetVipCardInfo () {
        op = 5215;
    }
}

/// <summary>
/// Field-less request on 5216, the last code declared in this file.
/// </summary>
public class CSAskVipCardPrize : GameAssumpsit {
    public CSAskVipCardPrize () {
        op = 5216;
    }
}
