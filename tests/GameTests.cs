/*
 * Plays whole battles through the Play helpers. Each test launches the game or starts a battle,
 * feeds it scripted taps, drags, clicks and timed waits, then checks GlobalParam, PlayerPrefs,
 * which objects are shown, label texts, and the sound and ad lines printed along the way. SetBoard
 * fixes the blocks before a drag, so the matches and damage are known in advance. Many waits are
 * chosen to land just before or just after a timed change, so shortening one can move a check to
 * the other side of that change.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
  [Fact]
  public void FirstBattleShowsTheTutorialThenStarts()
  {
    Launch();
    // The first tap opens the story, and five more taps, each waited out for 1.6 s, step through
    // the other five story texts.
    Run("tap", "wait 1.1");
    for (int step = 1; step < 6; step++) Run("tap", "wait 1.6");
    // The tap after the sixth text leaves the story, and the waits carry the game on to the title.
    Run("tap", "wait 3.1", "wait 0.5");
    string printed = Printed("click StateController GameStart", "wait 1");
    Assert.Contains("sound: gamestart", printed);
    // No "trutreal" key is saved yet, so this first start goes to the TURTREAL step and the
    // Tutoreal panel; the tap below saves the key and moves on to GAMESTANDBY.
    Assert.Equal(GlobalParam.STEP.TURTREAL, GlobalParam.nowStep);
    Assert.True(Shown("Tutoreal"));

    Run("tap", "wait 1.4");
    Assert.True(PlayerPrefs.HasKey("trutreal"));
    Assert.False(Shown("Tutoreal"));
    Assert.False(Shown("BackSeet"));
    Assert.Equal(GlobalParam.STEP.GAMESTANDBY, GlobalParam.nowStep);
    Run("wait 0.2");
    Assert.Equal("START", Text("StartText"));
    Assert.Equal(GlobalParam.STEP.GAME, GlobalParam.nowStep);
    // The first battle starts with the player at 200 HP against enemy sprite "0" at 60 HP, the
    // same start the retry test expects.
    Assert.Equal(200, Find<EnergyBar>("HPbar").valueCurrent);
    Assert.Equal("0", Find<UISprite>("Enemy").spriteName);
    Assert.Equal(60, Find<EnergyBar>("EnemyHP").valueCurrent);
  }

  [Fact]
  public void ConnectedBlocksCastMagicAtTheEnemy()
  {
    StartBattle();
    // A row of four fire and a column of three that shares its first block.
    SetBoard("FFFFWR", "FRWIRW", "FIRWIR", "WRFIWR", "IWRFIW");
    // Raising the enemy's HP to 10000 keeps it alive through the whole combo, so the bar shows the
    // damage of all six blocks.
    Find<EnergyBar>("EnemyHP").valueMax = 10000;
    Find<EnergyBar>("EnemyHP").valueCurrent = 10000;
    // Coordinates are x then y, and each SetBoard string is one row. The drag swaps column 5 of
    // rows 4 and 3, which puts row 4's W into blocks[5,3] and makes no new run; the fire runs
    // already on the board are what cast.
    Run("drag 5 4 5 3");
    Assert.Equal(Block.COLOR_TYPE.WIND, Board.blocks[5, 3].color_type);
    // Six fireballs and six vanish effects: four fire blocks in row 0 plus three in column 0, less
    // the block at (0,0) that both share.
    Assert.Equal(6, Engine.Objects.Count(g => g.name == "FireBall(Clone)"));
    Assert.Equal(6, Engine.Objects.Count(g => g.name == "VanishEffect(Clone)"));
    Assert.True(Shown("BackSheet"));
    Run("wait 0.25");
    // The combo label counts runs, not blocks, so the row and the column make 2.
    Assert.Equal("2", Text("ComboLabel"));

    string printed = Printed("wait 1.5");
    Assert.Equal(6, Count(printed, "sound: fire"));
    int dealt = 10000 - Find<EnergyBar>("EnemyHP").valueCurrent;
    // Each of the six blocks may deal 37 to 40, so the total falls between 222 and 240.
    Assert.InRange(dealt, 6 * 37, 6 * 40);
    Assert.Equal("Total\n" + dealt, Text("TotalDamage"));
    Assert.False(Shown("BackSheet"));
    Assert.Equal("2", Text("CountDown"));
  }

  [Fact]
  public void DefeatedEnemyDropsCoinsAndTheNextOneComes()
  {
    StartBattle();
    SetBoard(FireRun);
    string printed = Printed("drag 2 1 2 0", "wait 1.2");
    Assert.True(Shown("DeadEnemy"));
    Assert.Equal("0", Find<UISprite>("DeadEnemy").spriteName);
    Assert.Equal(192, Find<UISprite>("DeadEnemy").width);
    Assert.Equal(1, Count(printed, "sound: enemydead"));
    // Three coins stand for 30 gold, the leading digit of the gold, which RuleTests checks
    // separately.
    Assert.Equal(3, Engine.Objects.Count(g => g.name == "GoldCoin(Clone)"));
    Assert.Equal(30, GlobalParam.getGold);
    Assert.Equal(10, GlobalParam.Score);
    Assert.Equal("1", Find<UISprite>("Enemy").spriteName);
    Assert.Equal(100, Find<EnergyBar>("EnemyHP").valueMax);

    printed = Printed("wait 1.5");
    Assert.Equal(3, Count(printed, "sound: getgold"));
    Assert.Equal(0, Engine.Objects.Count(g => g.name == "GoldCoin(Clone)"));
    Assert.False(Shown("DeadEnemy"));
    // Picking up the coins plays one sound each but adds nothing more to getGold.
    Assert.Equal(30, GlobalParam.getGold);
  }

  [Fact]
  public void EnemyAttacksOnItsCountAndGameOverLeadsToResults()
  {
    StartBattle();
    SetBoard(Plain);
    // Starting from 5 HP and being left with 1 after the hit shows that the attack takes 4.
    Find<EnergyBar>("HPbar").valueCurrent = 5;
    // A drag that starts and ends on the same cell still counts as a move, as the falling
    // countdown shows.
    Run("drag 0 0", "wait 0.1");
    Assert.Equal("2", Text("CountDown"));
    Run("drag 0 0", "wait 0.1");
    Assert.Equal("1", Text("CountDown"));
    string printed = Printed("drag 0 0", "wait 0.1");
    Assert.Contains("sound: playerdamage", printed);
    Assert.Equal("3", Text("CountDown"));
    Assert.Equal(1, Find<EnergyBar>("HPbar").valueCurrent);

    // Three more moves bring the next attack, and 4 damage against 1 HP ends the game.
    Run("drag 0 0", "wait 0.1", "drag 0 0", "wait 0.1", "drag 0 0", "wait 0.1");
    Assert.Equal(GlobalParam.STEP.GAMEOVER, GlobalParam.nowStep);
    Assert.True(Shown("GameOverTitle"));
    // The results open between 2.9 s and 3.1 s after game over, which is why LoseAllHp waits 3.1
    // s.
    Run("wait 2.9");
    Assert.False(Shown("Result"));
    Run("wait 0.2");
    Assert.Equal(GlobalParam.STEP.GAMEEND, GlobalParam.nowStep);
    Assert.True(Shown("Result"));
  }

  /// <summary>
  /// Beats the enemy in front with one FireRun drag. The tests use it only on the 60 HP first enemy
  /// or on one that Face has set to 1 HP.
  /// </summary>
  void BeatFacedEnemy()
  {
    SetBoard(FireRun);
    Run("drag 2 1 2 0", "wait 1.5");
  }

  [Fact]
  public void BeatingTheDemonFirstShowsThePrincessAndTheResults()
  {
    StartBattle();
    Face(9, 1);
    BeatFacedEnemy();
    Assert.Equal(GlobalParam.STEP.GAMECLEAR, GlobalParam.nowStep);
    Run("wait 3.5");
    Assert.Equal("CONGRATULATIONS", Text("StartText"));
    Assert.True(Shown("Plincese"));
    Run("wait 1");
    Assert.False(Shown("Result"));

    Run("tap", "wait 0.1");
    Assert.Equal(GlobalParam.STEP.GAMEEND, GlobalParam.nowStep);
    Assert.Equal("Demon extermination success!", Text("Nokori"));
    Assert.Equal("true2", PlayerPrefs.GetString("Clear"));
  }

  [Fact]
  public void AfterAClearTheGameRunsToTheCreator()
  {
    // With "true2" saved, which the previous test shows a first clear writes, beating enemy 9 no
    // longer ends the game: enemy 10 follows and the step stays GAME.
    StartBattle(("Clear", "true2"));
    Face(9, 1);
    BeatFacedEnemy();
    Assert.Equal(GlobalParam.STEP.GAME, GlobalParam.nowStep);
    Assert.Equal("10", Find<UISprite>("Enemy").spriteName);

    Face(11, 1);
    string printed = Printed("wait 1");
    SetBoard(FireRun);
    printed = Printed("drag 2 1 2 0", "wait 5");
    Assert.Equal(13, Count(printed, "sound: enemydead"));
    Assert.Equal(GlobalParam.STEP.GAMEEND, GlobalParam.nowStep);
    Assert.Equal("Destroyer extermination success!", Text("Nokori"));
  }

  /// <summary>
  /// Sets the player to 1 HP and makes empty moves until an enemy attack ends the GAME step, then
  /// waits 3.1 s so that the results are open.
  /// </summary>
  void LoseAllHp()
  {
    Find<EnergyBar>("HPbar").valueCurrent = 1;
    while (GlobalParam.nowStep == GlobalParam.STEP.GAME) Run("drag 0 0", "wait 0.1");
    Run("wait 3.1");
  }

  [Fact]
  public void ResultsMoveTheScoreIntoExpAndSaveTheGold()
  {
    StartBattle(("PlayerExp", 45), ("BestScore", 5), ("HaveGold", 100));
    BeatFacedEnemy();
    // Marks the current length of the output, so the checks below see everything printed from here
    // on across several Run calls.
    int mark = output.ToString().Length;
    LoseAllHp();
    // The first BackTitle click stays in GameScene; only the second one, further down, moves to
    // the title.
    Run("click Result BackTitle", "wait 0.6");
    Assert.Equal("GameScene", Engine.scene);
    string printed = output.ToString().Substring(mark);
    Assert.Contains("ad: banner shown", printed);
    // The score of 10 beats the saved best of 5, hence the highscore sound and the posted ranking.
    Assert.Contains("sound: highscore", printed);
    Assert.Contains("ranking: score 10 posted", printed);
    Assert.True(Shown("BestScoreIcon"));
    Assert.Equal("Best : 10", Text("BestScore"));
    Assert.Equal("30G", Text("GetGold"));
    // The expected texts fit 9 minus the enemies beaten: one beaten here leaves 8, and three in
    // RuleTests leave 6.
    Assert.Equal("Demon appears at 8 after.", Text("Nokori"));

    Assert.Contains("sound: levelup", printed);
    Assert.Equal("Level UP", Find<Result>("Result").LVUpText.GetComponent<UILabel>().text);
    // Exp 45 plus the score of 10 makes 55, and the first level takes 50, leaving 5 toward the
    // next 100. The next test agrees: 120 minus 50 leaves 70, short of 100, so the player stays at
    // level 1.
    Assert.Equal(1, GlobalParam.PlayerLV);
    Assert.Contains("ad: interstitial requested", printed);
    Assert.Equal("5", Text("Exp"));
    Assert.Equal("/ 100", Text("NextExp"));
    // The 100 saved gold plus the 30 won makes 130.
    Assert.Equal(130, PlayerPrefs.GetInt("HaveGold"));
    Assert.Equal(1, PlayerPrefs.GetInt("PlayerLevel"));

    Run("click Result BackTitle", "wait 0.1");
    Assert.Equal("TitleScene", Engine.scene);
    Assert.True(Shown("TitleMain"));
    Assert.Equal("130G", Text("HaveGold"));
  }

  [Fact]
  public void ResultsSaveOnlyOnceTheLastLevelIsGained()
  {
    StartBattle(("PlayerExp", 120));
    LoseAllHp();
    Run("wait 1");
    Assert.Equal(1, GlobalParam.PlayerLV);
    Assert.Equal(70, GlobalParam.PlayerExp);
    Assert.Equal(1, PlayerPrefs.GetInt("PlayerLevel"));
    Assert.Equal(70, PlayerPrefs.GetInt("PlayerExp"));
  }

  [Fact]
  public void RetryStartsANewGameFromTheFirstEnemy()
  {
    StartBattle();
    // Enemy 3 at 220 HP is never beaten, yet the retry must still go back to enemy 0 at 60 HP.
    Face(3, 220);
    LoseAllHp();
    string printed = Printed("wait 0.1", "click Result Retry");
    Assert.Contains("ad: nend hidden", printed);
    Run("wait 1.6");
    Assert.Equal(GlobalParam.STEP.GAME, GlobalParam.nowStep);
    Assert.Equal("0", Find<UISprite>("Enemy").spriteName);
    Assert.Equal(60, Find<EnergyBar>("EnemyHP").valueCurrent);
  }

  [Fact]
  public void SoundSwitchMutesTheGameAndIsKept()
  {
    StartBattle();
    Assert.True(Find<AudioSource>("MainCamera").isPlaying);
    Run("click StateController SoundSwich");
    Assert.Equal("Buttons_Mute", Find<UIButton>("SoundButton").normalSprite);
    Assert.True(Find<AudioSource>("MainCamera").mute);
    SetBoard(FireRun);
    Assert.DoesNotContain("sound:", Printed("drag 2 1 2 0", "wait 1.5"));

    // The explicit save writes the Sound choice before Host.Launch restarts the game, so the
    // relaunched battle starts muted.
    PlayerPrefs.Save();
    Host.Launch();
    Assert.DoesNotContain("sound: game_bgm", Printed("tap", "wait 0.6", "click StateController GameStart", "wait 2.6"));
    Assert.True(Find<AudioSource>("MainCamera").mute);
    Assert.True(Find<AudioSource>("MainCamera").isPlaying);
    Run("click StateController SoundSwich");
    Assert.False(Find<AudioSource>("MainCamera").mute);
    Assert.Equal("On", PlayerPrefs.GetString("Sound"));
    SetBoard(FireRun);
    Assert.Contains("sound: fire", Printed("drag 2 1 2 0", "wait 1.5"));
  }
}
