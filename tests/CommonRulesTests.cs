/*
 * Checks two plain functions of Common against fixed scores: the mission grade for a score and the
 * lottery level.
 */
using Xunit;

// Rules of the game that need no engine: the mission grade and lottery level for a score.
public class CommonRulesTests
{
    /// <summary>
    /// 30000 grades S and 30001 SS, so the S band ends at 30000; a negative score has no grade.
    /// </summary>
    [Theory]
    [InlineData(0, EMissionEvaLV.EMISSIONEVA_LV_F)]
    [InlineData(4700, EMissionEvaLV.EMISSIONEVA_LV_C)]
    [InlineData(15599, EMissionEvaLV.EMISSIONEVA_LV_B)]
    [InlineData(30000, EMissionEvaLV.EMISSIONEVA_LV_S)]
    [InlineData(30001, EMissionEvaLV.EMISSIONEVA_LV_SS)]
    [InlineData(40001, EMissionEvaLV.EMISSIONEVA_LV_SSS)]
    [InlineData(-1, EMissionEvaLV.EMISSIONEVA_LV_NONE)]
    public void MissionGradeFollowsScoreBands(int score, EMissionEvaLV grade)
    {
        Assert.Equal(grade, Common.MissionEvaLvByScore(score));
    }

    [Fact]
    public void LotteryLevelStartsAtGradeS()
    {
        // 20299 and 20300 set the lottery boundary: AUTOMAX below it, ONE from it.
        Assert.Equal(EMissionLottoLev.EMISSION_LOTTOLEV_AUTOMAX, Common.CalcMissionLottoLev(20299));
        Assert.Equal(EMissionLottoLev.EMISSION_LOTTOLEV_ONE, Common.CalcMissionLottoLev(20300));
        Assert.Equal(EMissionLottoLev.EMISSION_LOTTOLEV_THR, Common.CalcMissionLottoLev(40001));
    }
}
