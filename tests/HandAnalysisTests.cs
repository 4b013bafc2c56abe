using System.Collections.Generic;
using System.Linq;
using Xunit;

// Hand analysis as Player.CheckShowHuPai calls it: concealed tiles (sorted), melds, the missing suit, the gang count.
// Tiles are type_id = 16 * (suit + 1) + rank: 万 17-25, 筒 33-41, 条 49-57.
public class HandAnalysisTests
{
    static List<string> Waits(List<int> hand, List<List<int>> melds, int queMen, int gang)
    {
        List<Bet_pai_vo> bets = Main_maJiang_ting_pai.instance.TestData(hand, melds, queMen, gang);
        return bets.SelectMany(b => b.ting_pai_vo_arr.Select(t => b.type_id + ">" + t.hu_pai + "x" + t.bei_lv + " " + t.name))
            .OrderBy(s => s, System.StringComparer.Ordinal).ToList();
    }

    [Fact]
    public void WaitingHand_GivesWinningTilesWithMultipliers()
    {
        // 1122334455667万, 条 missing: 1/4/7万 make a standard hand (x4 for one suit), and 7万 also
        // makes seven pairs of one suit (x16). -1: nothing to discard.
        Assert.Equal(new[] { "-1>17x4 正常胡>>加清一色>>", "-1>20x4 正常胡>>加清一色>>", "-1>23x16 七对加清一色", "-1>23x4 正常胡>>加清一色>>" }, Waits(new List<int> { 17, 17, 18, 18, 19, 19, 20, 20, 21, 21, 22, 22, 23 }, new List<List<int>>(), 2, 0));
    }

    [Fact]
    public void FourteenTiles_GiveTheDiscardsThatLeaveTheHandWaiting()
    {
        // 123456789万 1123筒 9筒: dropping 9筒 waits on 1/4筒, dropping a 1筒 waits on 9筒.
        Assert.Equal(new[] { "33>41x1 正常胡>>", "41>33x1 正常胡>>", "41>36x1 正常胡>>" }, Waits(new List<int> { 17, 18, 19, 20, 21, 22, 23, 24, 25, 33, 33, 34, 35, 41 }, new List<List<int>>(), 2, 0));
    }

    [Fact]
    public void ScorersGivenOnlyTheConcealedTiles_WaitWithoutMelds()
    {
        static List<Vo_pai> Tiles(params int[] ids) => ids.Select(n => new Vo_pai { type_id = n }).ToList();
        I_hu_pai ping = new Is_ping_hu(), jin = new Is_jin_gg();
        ping.set_data(Tiles(17, 18, 19, 20, 21, 22, 23, 24, 25, 33, 33, 34, 35));
        jin.set_data(Tiles(21));
        Assert.Equal(new[] { 33, 36 }, ping.get_waste_pai_arr().Single().ting_pai_vo_arr.Select(t => t.hu_pai));
        Assert.Equal(21, jin.get_waste_pai_arr().Single().ting_pai_vo_arr.Single().hu_pai);
    }

    [Fact]
    public void HandStillHoldingTheMissingSuit_HasNoWait()
    {
        Assert.Null(Main_maJiang_ting_pai.instance.TestData(new List<int> { 17, 18, 19, 20, 21, 22, 23, 24, 25, 33, 34, 35, 49 }, new List<List<int>>(), 2, 0));
    }

    [Fact]
    public void TerminalWinningTile_IsRankOneOrNine_AndEachTileGetsItsOwnBonusNames()
    {
        // 123万 78万 123筒 999筒 11条: every set holds a 1 or a 9, so winning on 9万 is 带幺九 (x4), on 6万 it is not.
        Assert.Equal(new[] { "-1>22x1 正常胡>>", "-1>25x4 正常胡>>带幺九" }, Waits(new List<int> { 17, 18, 19, 23, 24, 33, 34, 35, 41, 41, 41, 49, 49 }, new List<List<int>>(), -1, 0));
        // 111万 23万 11233筒 999筒: on 2筒 it is 11万 123万 123筒 123筒 999筒, all terminal, though splits tried before it were not.
        Assert.Equal(new[] { "-1>34x4 正常胡>>带幺九" }, Waits(new List<int> { 17, 17, 17, 18, 19, 33, 33, 34, 35, 35, 41, 41, 41 }, new List<List<int>>(), 2, 0));
        // 111万 23万 77筒 888筒 999筒: on 7筒 a split with 777筒 888筒 is found first, then the all-terminal 789筒 ×3.
        Assert.Equal(new[] { "-1>17x2 正常胡>>加杠上胡", "-1>20x1 正常胡>>", "-1>39x4 正常胡>>带幺九" }, Waits(new List<int> { 17, 17, 17, 18, 19, 39, 39, 40, 40, 40, 41, 41, 41 }, new List<List<int>>(), 2, 0));
        // 111万 999万 111筒 99筒 45筒: waits on 3筒 and 6筒, neither a terminal, and 6筒 keeps no name from 3筒.
        Assert.Equal(new[] { "-1>35x1 正常胡>>", "-1>38x1 正常胡>>" }, Waits(new List<int> { 17, 17, 17, 25, 25, 25, 33, 33, 33, 36, 37, 41, 41 }, new List<List<int>>(), 2, 0));
    }

    static int Fan(params int[] tiles) =>
        (int)Player.Logic("CheckHu").GetMethod("GetFanShu").Invoke(null, new object[] { tiles.ToList(), new List<int>(), false });

    [Fact]
    public void HuTipFan_TerminalsInEverySet()
    {
        // 带幺九 (2) with a triplet of 1s: 111万 123筒 789筒 999条 11条; else a closed hand (1).
        Assert.Equal(2, Fan(17, 17, 17, 33, 34, 35, 39, 40, 41, 57, 57, 57, 49, 49));
        // 11万 222万 888万 999万 123筒: 222万 and 888万 hold no 1 or 9.
        Assert.Equal(1, Fan(17, 17, 18, 18, 18, 24, 24, 24, 25, 25, 25, 33, 34, 35));
    }

    [Fact]
    public void SevenPairsWithFourOfAKind_IsLongSevenPairs()
    {
        Assert.Equal(new[] { "-1>41x16 七对加龙七对" }, Waits(new List<int> { 17, 17, 17, 17, 18, 18, 19, 19, 37, 37, 39, 39, 41 }, new List<List<int>>(), 2, 0));
    }

    [Fact]
    public void HandsWithMeldsAndAGang_DoubleForTheGang()
    {
        // One tile left beside four melds: 金钩钩 (x4), doubled for the gang.
        Assert.Equal(new[] { "-1>21x8 金钩钩" }, Waits(new List<int> { 21 }, new List<List<int>> { new List<int> { 18, 18, 18 }, new List<int> { 34, 34, 34 }, new List<int> { 35, 35, 35, 35 }, new List<int> { 40, 40, 40 } }, 2, 1));
        // 234万 2345筒 beside 555万 and a gang of 8筒: wins on 2筒 or 5筒, doubled for the gang.
        Assert.Equal(new[] { "-1>34x2 正常胡>>", "-1>37x2 正常胡>>" }, Waits(new List<int> { 18, 19, 20, 34, 35, 36, 37 }, new List<List<int>> { new List<int> { 21, 21, 21 }, new List<int> { 40, 40, 40, 40 } }, 2, 1));
    }
}
