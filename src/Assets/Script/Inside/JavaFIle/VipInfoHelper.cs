/*
 * Keeps the VIP tables from one server token. InitialziePrivilege rebuilds the exp list, the
 * privilege list and the gift dictionary, then reads the prize flag, and the getters read those
 * tables afterwards. In both lists the position in the reply array is the VIP level, so the reply
 * must list levels in order starting at 0.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

// VIP 等级信息: 升级所需充值, 各级特权, VIP专属服装兑换, VIP奖励标记
public class VipInfoHelper : Singleton<VipInfoHelper>
{
    // 各级VIP的特权
    public class VipPrivilege
    {
        public int mOnlineBuy;      // 能否联机购买 (0: 不能)
        public int mOnlineSale;     // 能否联机寄售 (0: 不能)
        public int mClothMake;      // 服装制作成功率加成
    }

    // VIP专属服装兑换
    public class VipGift
    {
        public int vip;             // VIP等级
        public int use;             // 是否已经使用 (1: 已使用)
    }

    public List<int> mVipLevExp = new List<int>();                              // 升到下一级所需的累计充值(分), 0: 已满级
    public List<VipPrivilege> mVipPrivileges = new List<VipPrivilege>();        // 以VIP等级为下标
    public Dictionary<int, VipGift> mVipGiftInfo = new Dictionary<int, VipGift>();
    public int mVipPrizeFlag;                                                   // 1: 有可以领取的VIP奖励

    public void InitialziePrivilege(JToken vipinfo)
    {
        mVipLevExp.Clear();
        // A missing "exp", "privilege" or "gift" key throws on ToString before that table is
        // rebuilt.
        JArray exp = JArray.Parse(vipinfo["exp"].ToString());
        for (int i = 0; i < exp.Count; i++)
        {
            mVipLevExp.Add((int)exp[i]);
        }

        mVipPrivileges.Clear();
        JArray privilege = JArray.Parse(vipinfo["privilege"].ToString());
        for (int i = 0; i < privilege.Count; i++)
        {
            VipPrivilege ctx = new VipPrivilege();
            ctx.mOnlineBuy = (int)privilege[i]["buy"];
            ctx.mOnlineSale = (int)privilege[i]["sale"];
            ctx.mClothMake = (int)privilege[i]["make"];
            mVipPrivileges.Add(ctx);
        }

        mVipGiftInfo.Clear();
        JArray gift = JArray.Parse(vipinfo["gift"].ToString());
        for (int i = 0; i < gift.Count; i++)
        {
            VipGift ctx = new VipGift();
            ctx.vip = (int)gift[i]["vip"];
            ctx.use = (int)gift[i]["use"];
            // Gifts are keyed by VIP level, so a repeated level throws on Add.
            mVipGiftInfo.Add(ctx.vip, ctx);
        }

        mVipPrizeFlag = (int)vipinfo["prize"];
    }

    // 当前等级升级所需的累计充值(分), 满级返回0
    public int GetVipLevExp(int lv)
    {
        // If the list has 10 entries, lv 9 returns entry 9, while lv 10 or -1 returns 0, the same
        // value the list uses for the top level.
        if (lv < 0 || lv >= mVipLevExp.Count)
        {
            return 0;
        }
        return mVipLevExp[lv];
    }

    public VipPrivilege GetVipPrivilege(int lv)
    {
        // There is no range check, so an lv outside 0 to Count-1, or any call before
        // InitialziePrivilege, throws ArgumentOutOfRangeException.
        return mVipPrivileges[lv];
    }

    public VipGift GetVipGift(int vip)
    {
        // Returns null for a level that has no gift entry.
        if (mVipGiftInfo.ContainsKey(vip))
        {
            return mVipGiftInfo[vip];
        }
        return null;
    }
}
