/*
 * Holds the signed-in player's profile and resources, and turns server items into changes to gold,
 * gems, power or the clothing and material stores. OnAskBindPlatformAccount gets the uid, which
 * OnAskLadiesInitializeInfo sends afterwards to load the full profile. On success that call resets
 * the event dispatcher and timers, sets the fields here, passes sub-objects of the response to the
 * other helpers, then starts the timers again. Gold, gems, power and power max are held in CodeInt
 * objects and read and written through GetValue and SetValue. AddItem is the shared entry point
 * that other helpers use to apply rewards.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using System;

public class PlayerHelper : Singleton<PlayerHelper>
{
    /// <summary>
    /// Set from the bind response and sent as uid in the profile request and other requests.
    /// </summary>
    public string mUID = string.Empty;
    public string mName = string.Empty;

    public int mPoint;  // 玩家位置

    // 金币钻石
    public CodeInt mGold = new CodeInt();
    public CodeInt mGem = new CodeInt();

    // 玩家如果身上有英灵画, 则以下2项可以被改变
    public CodeInt mPower = new CodeInt();
    public CodeInt mPowerMax = new CodeInt();

    public int mVip;  // 玩家Vipd的等级
    public int mEyes;  // 玩家解锁的眼睛种类数量
    public int mMouth; // 玩家解锁的嘴巴种类数量
    public int mAdorn; // 玩家解锁的饰品种类数量

    public int mChips; // 玩家神女之证的碎片数量

    public int nMap; // 玩家目前开启的美图

    public uint nMaxActivePoint; // 玩家身上资源最大点数

    public int lockState; //（1：封号，０，没有，-１，永久封禁）

    public List<int> mLadiesWealFlag = new List<int>();

    // 福利时间（布朗尼类型）
    public int mVipDays;              // VIP日常奖励剩余天数
    public int mMonth50Days;          // 白石royal剩余天数

    // 在玩家每天打开游戏的时候, 判断mVipReward等于1的时候, 获得奖励, 奖励为一个大宝箱
    public int mVipReward = 1;

    // 在玩家每天打开游戏的时候, 判断mMonth50Reward等于1的时候, 获得奖励, 奖励为两百钻
    public int mMonth50Reward = 1;

    // VIP记录
    public int mVipLev;
    public int mPayRmb = 0;
    public int mPayRmbNewVer = 0;
    public List<int> mVipBuyRecord = new List<int>();

    // 分享统计
    public int mShareCount;

    // 角色创建时间
    public long mCreateLadiesTs;

    public int misComment;

    // 活动领取奖励
    public List<int> mResprizes = new List<int>();

    public PlayerHelper()
    {
    }

    public int GetMoney()
    {
        return mGold.GetValue();
    }

    public int GetGem()
    {
        return mGem.GetValue();
    }

    public int GetPower()
    {
        return mPower.GetValue();
    }

    public int GetPowerMax()
    {
        return mPowerMax.GetValue();
    }

    public void SetMoney(int val)
    {
        Singleton<PlayerHelper>.InStance().mGold.SetValue(val);
    }

    public void SetGem(int val)
    {
        Singleton<PlayerHelper>.InStance().mGem.SetValue(val);
    }

    public void SetPower(int val)
    {
        Singleton<PlayerHelper>.InStance().mPower.SetValue(val);
    }

    public void SetPowerMax(int val)
    {
        Singleton<PlayerHelper>.InStance().mPowerMax.SetValue(val);
    }

    public void OnAskBindPlatformAccount(string platuid, Action<JObject> cb)
    {
        CSAskBindAccount req = new CSAskBindAccount();
        // The server uid sent is derived from the device's unique identifier by the share manager,
        // and the platform uid is sent next to it.
        req.suid = ShareManager.GetInit().GetPlatformUID(SystemInfo.deviceUniqueIdentifier);
        req.puid = platuid;

        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) => {
            int nResult = (int)resp["result"];
            if (nResult == 2)
            {
                // The uid is kept only on result 2, so a failed bind keeps the previous value.
                mUID = resp["uid"].ToString();
            }
            if (cb != null)
            {
                cb(resp);
            }
        });
    }

    public void OnAskLadiesInitializeInfo(Action<JObject> cb)
    {
        CSAskLadiesInfo req = new CSAskLadiesInfo();
        req.uid = mUID;

        UnityHttpHelper.InStance().Post(req, 10000, (JObject resp) =>
        {
            int nResult = (int)resp["result"];
            if (nResult == 2)
            {
                // clear packet register
                Singleton<GameEventDispatcher>.InStance().Clear();

                // clear all time invokers
                TimeInvokeHelper.CreateInstance().Clear();

                mName = (string)resp["name"];

                mGold.SetValue((int)resp["gold"]);
                mGem.SetValue((int)resp["gem"]);
                mPower.SetValue((int)resp["power"]);
                mPowerMax.SetValue((int)resp["powermax"]);

                mPoint = (int)resp["pos"];
                mVip   = (int)resp["vip"];
                mEyes  = (int)resp["eye"];
                mMouth = (int)resp["mouth"];
                mAdorn = (int)resp["adorn"];

                // Chips, create time and comment flag are parsed from their string form, while
                // most other fields use a direct int cast.
                mChips = int.Parse(resp["chips"].ToString());

                mCreateLadiesTs = long.Parse(resp["create"].ToString());

                misComment = int.Parse(resp["comt"].ToString());

                // Sets the daily attendance helper's request flag from the week value.
                Singleton<DailyAttendHelper>.InStance().mRequstDailyAttendFlag = (int)resp["week"];

                // The weal flag list is cleared and refilled from oncelist, so it always matches
                // the latest response.
                mLadiesWealFlag.Clear();

                JArray arr = JArray.Parse(resp["oncelist"].ToString());
                for(int i = 0; i < arr.Count; ++i)
                {
                    int nWealID = (int)arr[i];
                    mLadiesWealFlag.Add(nWealID);
                }

                // Sets the shared power recovery time from powertm.
                Common.nPowerRecoverTime = (int)resp["powertm"];

                // share info
                mShareCount = int.Parse(resp["share"].ToString());

                // 成就
                Singleton<AchieveHelper>.InStance().InitializeAchieveInfo(resp["achi"]);

                // 初始服装数据
                Singleton<AttrireDepotHelper>.InStance().InitializeClothDepot(resp["clothdepot"]);

                // 套装数据
                Singleton<SuitHornorHelper>.InStance().InitializeSuithornor(resp["suit"]);

                // 灵动
                Singleton<EnlivenHelper>.InStance().InitializeEnlivenContent(resp["enlive"]);

                // 实践材料
                Singleton<MaterialDepotHelper>.InStance().InitializeMaterialDepotInfo(resp["material"]);

                // 美人图
                Singleton<PlayerMissionHelper>.InStance().InitializeMapMissionContent(resp["mission"]);

                // 杂货店
                Singleton<ShopHelper>.InStance().InitializeOfflineShop(resp["shop"]);

                Singleton<ChallengeHelper>.InStance().InitializeLadiesChalleageAvt(resp["chall"]);

                // 背景信息 
                Singleton<ClothRoomBGHelper>.InStance().Initialize(resp["bgs"]);

                // 福利时间数据
                mVipDays = (int)(resp["vipcard"])["vipCardDay"];
                mVipReward = (int)(resp["vipcard"])["vipCardReward"];
                mMonth50Days = int.Parse(resp["monthcard"]["monthCardDay"].ToString());
                mMonth50Reward = int.Parse(resp["monthcard"]["monthCardReward"].ToString());

                //VIP记录

                mVipLev = (int)resp["vipinfo"]["lv"];
                mPayRmb = (int)resp["vipinfo"]["cur"];
                mPayRmbNewVer = (int)resp["vipinfo"]["newcur"];
                Singleton<VipInfoHelper>.InStance().InitialziePrivilege(resp["vipinfo"]);
                mVipBuyRecord.Clear();
                // The VIP purchase record is replaced by the ids in goodsRecord.
                JArray arr10 = JArray.Parse(resp["vipinfo"]["goodsRecord"].ToString());
                for(int i = 0; i < arr10.Count; ++i)
                {
                    mVipBuyRecord.Add((int)arr10[i]);
                }

                // 生成计时器
                TimeInvokeHelper.CreateInstance().Initialize();

                // 初始化奖卷银行
                Singleton<CoilBankHelper>.InStance().InitializeCoilBankInfo();

                //初始化订单
                Singleton<ShopOrderHelper>.InStance().init(resp["shopOrderCtx"]);

                #region ACTIVTIY

                // Ids from resprizes are appended to mResprizes; this callback does not clear the
                // list first.
                JArray arr3 = JArray.Parse(resp["resprizes"].ToString());
                for (int i = 0; i < arr3.Count; ++i)
                {
                    int id = (int)arr3[i];
                    mResprizes.Add(id);
                }

                #endregion

                // A success or failure statistics event is sent depending on the result, and the
                // callback runs in both cases.
                StatAgent.onEvent(((int)EStatisticsPoint.DANDELION_LOGIN_SUCC).ToString());

            }
            else
            {
                StatAgent.onEvent(((int)EStatisticsPoint.DANDELION_LOGIN_FAIL).ToString());
            }
            if (cb != null)
            {
                cb(resp);
            }
        });
    }

    // 添加礼物
    public void AddItem(ItemDesc item)
    {
        // Clothing and materials go to their stores with the high part as id and the low part as
        // count. Gem, money, power and power-limit items add only the high part to the current
        // value. Any other type changes nothing.
        EGameItemType type = (EGameItemType)item.type;

        switch (type)
        {
            case EGameItemType.EITEM_TYPE_ATTIRE:
                {
                    Singleton<AttrireDepotHelper>.InStance().AddCloth(item.GetHLex(), item.GetLLex());
                } break;
            case EGameItemType.EITEM_TYPE_MATERIAL:
                {

                    Singleton<MaterialDepotHelper>.InStance().AddMaterial(item.GetHLex(), item.GetLLex());
                } break;
            case EGameItemType.EITEM_TYPE_GEM:
                {
                    mGem.SetValue(mGem.GetValue() + item.GetHLex());
                } break;
            case EGameItemType.EITEM_TYPE_MONEY:
                {
                    mGold.SetValue(mGold.GetValue() + item.GetHLex());
                } break;
            case EGameItemType.EITEM_TYPE_POWER:
                {
                    mPower.SetValue(mPower.GetValue() + item.GetHLex());
                } break;
            case EGameItemType.EITEM_TYPE_POWERLIMIT:
                {
                    mPowerMax.SetValue(mPowerMax.GetValue() + item.GetHLex());
                } break;
        }
    }

    /// <summary>
    /// Adds the given count of a clothing id directly, without building an ItemDesc.
    /// </summary>
    public void AddClothToDepot(int id, int num)
    {
        Singleton<AttrireDepotHelper>.InStance().AddCloth(id, num);
    }

    public void AddMaterialToDepot(int id, int num)
    {
        Singleton<MaterialDepotHelper>.InStance().AddMaterial(id, num);
    }
}
