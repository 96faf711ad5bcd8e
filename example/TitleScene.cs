// The host's TitleScene: tap screen, menu, shop with its trader, and equipment.
using System.Linq;
using UnityEngine;

public static partial class Host
{
  /// <summary>
  /// Launch registers this under "TitleScene" and loads it first. Both title screens start
  /// inactive, so something must activate OnceTitle or TitleMain before they show or take clicks.
  /// </summary>
  static void TitleScene()
  {
    GameObject camera = Obj("MainCamera");
    Animation anime = With<Animation>(camera);
    GameObject admob = Obj("AdMob");
    With<AdMob>(admob);

    GameObject soundObj = Obj("SoundController", tag: "SoundController");
    SoundController sound = With<SoundController>(soundObj);
    sound.se = With<AudioSource>(soundObj);
    // Two AudioSources on one object, kept apart in the se and bgm fields. bgm has playOnAwake
    // off, so StartAll does not start it on its own.
    sound.bgm = With<AudioSource>(soundObj);
    sound.bgm.clip = Clip("title_bgm");
    sound.bgm.playOnAwake = false;
    sound.audio_clips = new[] { Clip("buy"), Clip("equip") };

    // 44 sprites, all 64 square: item_0 to item_41, then Icon_energy and Icon_defence.
    UIAtlas atlas = Atlas("ItemAtlas", 64, Enumerable.Range(0, 42).Select(i => "item_" + i).Concat(new[] { "Icon_energy", "Icon_defence" }).ToArray());

    Sprite("Background", null, "title_bg");
    GameObject player = Sprite("Player", null, "player").gameObject;
    player.tag = "Player";
    // Disabled, so the tween gets no Start until something enables it.
    With<TweenPosition>(player).enabled = false;

    GameObject titleMain = Obj("TitleMain", active: false);
    Sprite("Logo", titleMain, "title_logo");
    // Captions in the order Game Start, Shop, Equipment, matching buttonString below entry for
    // entry.
    UILabel[] menuLabels = {
      Button("GameStartButton", titleMain, "ゲームスタート"),
      Button("ShopButton", titleMain, "ショップ"),
      Button("EquipButton", titleMain, "装備")
    };
    GameObject once = Obj("OnceTitle", active: false);
    With<Title>(once).TitleMain = titleMain;
    // A second object named Logo. Click reaches it as Logo#2 only while both are active; when
    // TitleMain is inactive it is plain Logo.
    Sprite("Logo", once, "title_logo");
    Label("TapLabel", once, "TAP TO START");

    GameObject stateWindow = Obj("StateWindow", active: false);
    With<Animation>(stateWindow);
    UILabel haveGold = Label("HaveGold", stateWindow, "");

    GameObject twitter = Button("TwitterButton", null, "Twitter").transform.parent.gameObject;
    GameObject soundButton = Button("SoundButton", null, "Sound").transform.parent.gameObject;
    GameObject ranking = Button("RankingButton", null, "Ranking").transform.parent.gameObject;

    GameObject shopObj = Obj("Shop", active: false);
    Shop shop = With<Shop>(shopObj);
    GameObject traderObj = Obj("Trader", tag: "Trader");
    Sprite("TraderSprite", traderObj, "trader");
    With<Animation>(traderObj);
    Trader trader = With<Trader>(traderObj);
    // The speech object starts inactive under Trader and holds the BuyText label.
    trader.text = Obj("TraderText", traderObj, false);
    trader.buyText = Label("BuyText", trader.text, "");
    trader.shopWindow = shopObj;
    // The greeting is at index 0 and the thanks at 1, with the English lines at the same indexes.
    trader.textStrJp = new[] { "いらっしゃい！何をお探しかな？", "まいどあり！" };
    trader.textStrEn = new[] { "Welcome! What are you looking for?", "Thank you!" };
    // The assignment sets shop.PositonAncher and passes the same object as the anchor. The out
    // arguments fill the shop's tab, paging and label fields.
    Window(shopObj, shop.PositonAncher = Obj("Anchor", shopObj), "ショップ", "Shop",
      out shop.weaponTab, out shop.defenceTab, out shop.nextButton, out shop.beforButton, out shop.textLabel, out shop.enText);
    // The shop's row prefab carries ItemPlate; the equipment window below uses the ItemEquier one.
    shop.TtemPreat = ItemRow("ShopItem", atlas, true);

    GameObject equierWindow = Obj("EquierWindow", active: false);
    Equier equier = With<Equier>(equierWindow);
    Window(equierWindow, equier.PositonAncher = Obj("Anchor", equierWindow), "装備", "Equipment",
      out equier.weaponTab, out equier.defenceTab, out equier.nextButton, out equier.beforButton, out equier.textLabel, out equier.enText);
    equier.TtemPreat = ItemRow("EquipItem", atlas, false);

    StateController_Title state = With<StateController_Title>(Obj("StateController"));
    state.Shop = shopObj;
    state.EquierWindow = equierWindow;
    state.StateWindow = stateWindow;
    state.TitleMain = titleMain;
    state.OnceTitle = once;
    state.Trader = traderObj;
    state.twitter = twitter;
    state.sound = soundButton;
    state.ranking = ranking;
    state.equier = equier;
    state.anime = anime;
    state.HaveGold = haveGold;
    state.soundControoler = sound;
    state.buttonTextEn = menuLabels;
    state.buttonString = new[] { "Game Start", "Shop", "Equipment" };
    state.admob = admob;
  }

  /// <summary>The parts that the shop and the equipment windows share: tabs, paging and titles.</summary>
  static void Window(GameObject window, GameObject anchor, string title, string titleEn, out UISprite weaponTab, out UISprite defenceTab,
    out GameObject nextButton, out GameObject beforButton, out UILabel[] textLabel, out string[] enText)
  {
    anchor.transform.position = At(0f, 0.5f);
    weaponTab = Sprite("WeaponTab", window, "tab");
    // WeaponTab at depth 6 lies over DefenceTab at 4 at the start.
    weaponTab.depth = 6;
    defenceTab = Sprite("DefenceTab", window, "tab");
    defenceTab.depth = 4;
    nextButton = Button("NextButton", window, ">").transform.parent.gameObject;
    beforButton = Button("BeforButton", window, "<").transform.parent.gameObject;
    // Labels in the order title, weapon, armor, matching enText entry for entry.
    textLabel = new[] { Label("Title", window, title), Label("WeaponLabel", weaponTab.gameObject, "武器"), Label("DefenceLabel", defenceTab.gameObject, "防具") };
    enText = new[] { titleEn, "Weapon", "Armor" };
  }

  /// <summary>The row prefab, tagged Item: ItemPlate for the shop, ItemEquier for the equipment.</summary>
  static GameObject ItemRow(string name, UIAtlas atlas, bool shop)
  {
    // Every row uses the same child names, so shop and equipment rows differ only in their
    // component and the shop's extra Price label.
    GameObject row = Obj(name, tag: "Item");
    UISprite icon = Sprite("Icon", row, "");
    UILabel itemName = Label("Name", row, "");
    UILabel deteal = Label("Detail", row, "");
    UISprite detelIcon = Sprite("DetailIcon", row, "Icon_defence");
    // The BuyButton's caption; its parent is the button object.
    UILabel text = Button("BuyButton", row, "");
    GameObject buyButton = text.transform.parent.gameObject;
    if (shop)
    {
      ItemPlate plate = With<ItemPlate>(row);
      plate.atlas = atlas;
      plate.icon = icon;
      plate.name = itemName;
      plate.deteal = deteal;
      plate.gold = Label("Price", row, "");
      plate.text = text;
      plate.detelIcon = detelIcon;
      plate.BuyButton = buyButton;
    }
    else
    {
      ItemEquier equip = With<ItemEquier>(row);
      equip.atlas = atlas;
      equip.icon = icon;
      equip.name = itemName;
      equip.deteal = deteal;
      equip.text = text;
      equip.detelIcon = detelIcon;
      equip.BuyButton = buyButton;
    }
    // Taken out of the scene. Engine.Copy maps each field that points inside the row to the copy's
    // own child, so a clone's icon is its own Icon sprite.
    return Engine.Prefab(row);
  }
}
