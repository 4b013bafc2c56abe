using System.Collections.Generic;
using System.Linq;
using Xunit;

// Tiles are type_id = 16 * (suit + 1) + rank: 万 17-25, 筒 33-41, 条 49-57. TestData plays with 条 as
// the missing suit.
public class HandAnalysisTests
{
    static List<string> Waits(List<Bet_pai_vo> bets)
    {
        return bets.SelectMany(b => b.ting_pai_vo_arr.Select(t => b.type_id + ">" + t.hu_pai + "x" + t.bei_lv))
            .OrderBy(s => s, System.StringComparer.Ordinal).ToList();
    }

    [Fact]
    public void WaitingHand_GivesWinningTilesWithMultipliers()
    {
        // 1122334455667万, one suit: 1/4/7万 make a standard hand (x4 for one suit), and 7万 also
        // makes seven pairs of one suit (x16). -1: nothing to discard.
        List<Bet_pai_vo> bets = Main_maJiang_ting_pai.instance.TestData(new List<int> { 17, 17, 18, 18, 19, 19, 20, 20, 21, 21, 22, 22, 23 });

        Assert.Equal(new List<string> { "-1>17x4", "-1>20x4", "-1>23x16", "-1>23x4" }, Waits(bets));
    }

    [Fact]
    public void FourteenTiles_GiveTheDiscardsThatLeaveTheHandWaiting()
    {
        // 123456789万 1123筒 9筒: dropping 9筒 waits on 1/4筒, dropping a 1筒 waits on 9筒.
        List<Bet_pai_vo> bets = Main_maJiang_ting_pai.instance.TestData(new List<int> { 17, 18, 19, 20, 21, 22, 23, 24, 25, 33, 33, 34, 35, 41 });

        Assert.Equal(new List<string> { "33>41x1", "41>33x1", "41>36x1" }, Waits(bets));
    }

    [Fact]
    public void HandStillHoldingTheMissingSuit_HasNoWait()
    {
        Assert.Null(Main_maJiang_ting_pai.instance.TestData(new List<int> { 17, 18, 19, 20, 21, 22, 23, 24, 25, 33, 34, 35, 49 }));
    }
}
