/*
 * Drives the story scene, the title menu, the shop and the equipment window through the Play
 * helpers. Each test checks scene names, shown objects, label texts, GlobalParam and the
 * PlayerPrefs keys the game reads back after Host.Launch. Launch takes saved key-value pairs; with
 * ("trutreal", 1) the launch opens on the tap-title screen instead of the story.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests : Play
{
  [Fact]
  public void StoryStepsThroughSixTextsAndOpensTheMenu()
  {
    Launch();
    Assert.Contains("sound: story_bgm", Printed("tap"));
    Assert.Equal("TutorealScene", Engine.scene);
    Assert.Equal("Long ago, an apprentice wizard and a princess lived in a small kingdom.", Text("StoryText"));
    // Right after a tap the pointer hides, and it is back within 1.1 s.
    Run("tap");
    Assert.False(Shown("Pointer"));
    Run("wait 1.1");
    Assert.True(Shown("Pointer"));

    // Each BGMController click toggles mute on the SceanController's AudioSource and swaps the
    // button sprite; unmuting leaves the music playing.
    Run("click SceanController BGMController");
    Assert.True(Find<AudioSource>("SceanController").mute);
    Assert.Equal("Buttons_Mute", Find<UIButton>("SoundButton").normalSprite);
    Run("click SceanController BGMController");
    Assert.False(Find<AudioSource>("SceanController").mute);
    Assert.True(Find<AudioSource>("SceanController").isPlaying);

    for (int step = 1; step < 6; step++)
    {
      Run("tap", "wait 1.6");
    }
    Assert.Equal("Connect the blocks and defeat the enemies with magic!", Text("StoryText"));
    // The tap after the sixth text shows Feed, and the title scene follows within 3.1 s.
    Run("tap");
    Assert.True(Shown("Feed"));
    Run("wait 3", "wait 0.1");
    Assert.Equal("TitleScene", Engine.scene);
    Assert.Equal(GlobalParam.STEP.TITLE, GlobalParam.nowStep);
    Assert.True(Shown("TitleMain"));
  }

  [Fact]
  public void StoryTalksInThePlayersLanguage()
  {
    // LANG is set before Launch, so the story language is already chosen when the game starts.
    Environment.SetEnvironmentVariable("LANG", "ja_JP.UTF-8");
    Launch();
    Run("tap");
    Assert.Equal("むかしむかし、小さな王国に見習い魔法使いとお姫さまが暮らしていました。", Text("StoryText"));
  }

  [Fact]
  public void TitleShowsTheTapScreenThenTheMenu()
  {
    Launch(("trutreal", 1));
    Assert.True(Shown("OnceTitle"));
    Assert.False(Shown("TitleMain"));
    string printed = Printed("tap", "wait 0.1");
    Assert.Contains("ad: banner shown", printed);
    Assert.Equal("0G", Text("HaveGold"));
    Assert.Equal("Game Start", Text("GameStartButtonLabel"));

    Run("click StateController ShopOpen", "wait 0.5");
    Assert.False(Shown("Shop"));
    // The scene changes between 0.7 s and 0.8 s after the GameStart click.
    Run("click StateController GameStart", "wait 0.7");
    Assert.Equal("TitleScene", Engine.scene);
    Run("wait 0.1");
    Assert.Equal("GameScene", Engine.scene);
  }

  /// <summary>
  /// Each menu entry adds one to the saved ADCount: 4 becomes 5 with no ad, while 5 shows the
  /// interstitial and starts over at 1. So from 0 the sixth entry shows the ad, and from 1 every
  /// fifth entry does.
  /// </summary>
  [Theory]
  [InlineData(4, false, 5)]
  [InlineData(5, true, 1)]
  public void InterstitialShowsOnTheSixthMenuEntryThenEveryFifth(int count, bool shown, int saved)
  {
    Launch(("trutreal", 1), ("ADCount", count));
    string printed = Printed("tap", "wait 0.1");
    Assert.Equal(shown, printed.Contains("ad: interstitial shown"));
    Assert.Equal(saved, PlayerPrefs.GetInt("ADCount"));
  }

  void OpenShop(int gold, params (string key, object value)[] saved)
  {
    // Shop tests always start past the tutorial, with the given gold added to any other saved
    // keys.
    Launch(saved.Append(("trutreal", 1)).Append(("HaveGold", gold)).ToArray());
    Run("tap", "wait 0.6", "click StateController ShopOpen", "wait 0.5");
  }

  [Fact]
  public void ShopBuysWhatTheGoldCoversAndKeepsIt()
  {
    OpenShop(500);
    Assert.Equal("Welcome! What are you looking for?", Text("BuyText"));
    Assert.Equal("Apprentice wand", Find<ItemPlate>("ShopItem(Clone)").name.text);

    // With 500 gold the third item is refused, while the second sells for 300 and leaves 200; the
    // next test shows the third costs exactly 600.
    string refused = Printed("click ShopItem(Clone)#3 ByuCheck");
    Assert.Contains("ShopItem(Clone)#3 is disabled", refused);
    string printed = Printed("click ShopItem(Clone)#2 ByuCheck");
    Assert.Contains("sound: buy", printed);
    Assert.Equal(200, GlobalParam.haveGold);
    Assert.Equal("Thank you!", Text("BuyText"));
    Run("wait 1.1");
    Assert.Equal("Welcome! What are you looking for?", Text("BuyText"));
    Run("click StateController CloseOpen");
    Assert.False(Shown("Shop"));

    // The relaunch shows that the gold and HaveItem2 were saved without a PlayerPrefs.Save call in
    // this test.
    Host.Launch();
    Assert.Equal(200, PlayerPrefs.GetInt("HaveGold"));
    Assert.Equal(1, PlayerPrefs.GetInt("HaveItem2"));
  }

  [Fact]
  public void ShopSellsAnItemForExactlyItsPrice()
  {
    OpenShop(600);
    Run("click ShopItem(Clone)#3 ByuCheck");
    Assert.Equal(0, GlobalParam.haveGold);
    Assert.Equal("Purchased", GameObject.FindGameObjectsWithTag("Item")[2].GetComponent<ItemPlate>().text.text);
  }

  [Theory]
  [InlineData(false, "Hallowed Wand")]
  [InlineData(true, "Wand of the king")]
  public void ShopPagesAndListsClearOnlyItemsAfterAClear(bool clear, string lastName)
  {
    var saved = clear ? new[] { ("Clear", (object)"true2") } : new (string, object)[0];
    OpenShop(0, saved);
    // The back button is hidden on the first page and the next button on the fourth, after three
    // NextPage clicks. A clear changes which item is listed last, and a full page holds five rows.
    Assert.False(Shown("BeforButton"));
    Run("click Shop NextPage");
    Assert.True(Shown("BeforButton"));
    Run("click Shop NextPage", "click Shop NextPage");
    Assert.False(Shown("NextButton"));
    ItemPlate[] rows = Array.ConvertAll(GameObject.FindGameObjectsWithTag("Item"), g => g.GetComponent<ItemPlate>());
    Assert.Equal(lastName, rows[rows.Length - 1].name.text);
    Run("click Shop BeforPage");
    Assert.Equal(5, GameObject.FindGameObjectsWithTag("Item").Length);
  }

  [Fact]
  public void EquipmentSwapsTheEquippedItemAndItsBonusCounts()
  {
    // With item 2 saved, the window lists two rows: item 1 equipped and item 2 offered.
    Launch(("trutreal", 1), ("HaveItem2", 1));
    Run("tap", "wait 0.6", "click StateController EqierOpen");
    Assert.Equal(1, GlobalParam.HaveItem[0]);
    GameObject[] rows = GameObject.FindGameObjectsWithTag("Item");
    Assert.Equal(2, rows.Length);
    Assert.Equal("Equipped", rows[0].GetComponent<ItemEquier>().text.text);
    Assert.Equal("Equip", rows[1].GetComponent<ItemEquier>().text.text);

    string printed = Printed("click EquipItem(Clone)#2 ByuCheck");
    Assert.Contains("sound: equip", printed);
    Assert.Equal("Equip", rows[0].GetComponent<ItemEquier>().text.text);
    Assert.Equal("Equipped", rows[1].GetComponent<ItemEquier>().text.text);
    // The equipped row's button is disabled, so clicking it again only logs.
    Assert.Contains("EquipItem(Clone)#2 is disabled", Printed("click EquipItem(Clone)#2 ByuCheck"));
    Run("click StateController EqierClose");
    Assert.False(Shown("EquierWindow"));

    Host.Launch();
    // After the relaunch, GetPlayerState rebuilds FixState from the base table plus the equipped
    // item 2, whose bonus here is 20.
    GetState.GetPlayerState();
    Assert.Equal(2, GlobalParam.eqierItem[0]);
    Assert.Equal(GlobalParam.playerStateTable[0, 0] + 20, GlobalParam.FixState[0]);
  }
}
