using Xunit;

// The world map and the chapter's mission map, from where the player stands after the first mission.
public class WorldMapTests : GameTest
{
    [Fact]
    public void TheMapsButtonsOpenTheLuckyRollAndTheSalon()
    {
        string output = Play(Then(OnTheMap, "click Btn-LuckyRoll", "wait 1", "show", "click Btn-Beauty", "wait 1", "show"));
        Assert.Contains("m_Label_Title: 幸运抽抽乐", After(output, "clicked Btn-LuckyRoll"));
        Assert.Contains("/Base/m_Camera/Panel-Beauty-UI", After(output, "clicked Btn-Beauty"));
    }
}
