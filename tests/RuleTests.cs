/*
 * Checks single game rules on their own after StartBattle: how runs are found, how the element
 * changes damage, how coins show gold, and how the results count the enemies left.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
  [Fact]
  public void RunFinderCountsALongRunOnceAndNoPairs()
  {
    StartBattle();
    // Column 0 holds five fire blocks, one run counted once as 5 in slot 0; the FF pair at the end
    // of row 0 is too short to count.
    SetBoard("FIWRFF", "FRFIWR", "FIWRFI", "FRFIWR", "FIWRFI");
    Board.CheckConnect();
    Assert.Equal(1, GlobalParam.combo_num);
    Assert.Equal(new[] { 5, 0, 0, 0, 0 }, GlobalParam.attackBlockNum);
  }

  [Theory]
  [InlineData(0, 11, 12)]
  [InlineData(1, 70, 76)]
  [InlineData(2, 35, 38)]
  public void MagicDoesAThirdToItsOwnElementAndDoubleToTheOneItBeats(int element, int least, int most)
  {
    StartBattle();
    // The enemy starts at 100 HP, so the damage is 100 minus what is left. The three ranges fit a
    // base near 35 to 38, a third of it and twice it.
    Face(1, 100);
    Find<InstanceText>("InstanceText").InstanceTextObj(element);
    Assert.InRange(100 - Find<EnergyBar>("EnemyHP").valueCurrent, least, most);
  }

  [Theory]
  [InlineData(8, 7, 0.075f)]
  [InlineData(9, 1, 0.1f)]
  public void CoinsShowTheLeadingDigitOfTheGold(int enemy, int coins, float scale)
  {
    StartBattle(("Clear", "true2"));
    Face(enemy, 1);
    SetBoard(FireRun);
    Run("drag 2 1 2 0", "wait 1.2");
    GameObject[] shown = Engine.Objects.Where(g => g.name == "GoldCoin(Clone)").ToArray();
    Assert.Equal(coins, shown.Length);
    Assert.Equal(scale, shown[0].GetComponent<TweenScale>().from.x, 3);
    Assert.Equal(GlobalParam.enemyParam[enemy, 4], GlobalParam.getGold);
  }

  [Theory]
  [InlineData(null, "Demon appears at 6 after.")]
  [InlineData("true2", "Destroyer appears at 8 after.")]
  public void ResultsCountTheEnemiesLeftToTheDemonOrAfterAClearToTheCreator(string clear, string left)
  {
    StartBattle(clear == null ? new (string, object)[0] : new[] { ("Clear", (object)clear) });
    GlobalParam.enemyNum = 3;
    GlobalParam.nextStep = GlobalParam.STEP.GAMEEND;
    Run("wait 0.1");
    Assert.Equal(left, Text("Nokori"));
    Assert.Equal(clear ?? "", PlayerPrefs.GetString("Clear"));
  }
}
