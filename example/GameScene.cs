// The host's GameScene: the board, the enemy row, the magic, the battle flow and the results.
using System;
using System.Linq;
using UnityEngine;

public static partial class Host
{
  /// <summary>
  /// Launch registers this under "GameScene" and Engine.Load runs it. Objects are created in the
  /// order below, which is the order Show lists them and the order Click counts with NAME#N.
  /// </summary>
  static void GameScene()
  {
    GameObject admob = Obj("AdMob");
    With<AdMob>(admob);
    With<Nend>(Obj("Nend"));
    GameObject camera = Obj("MainCamera");
    With<AudioListener>(camera);
    With<AudioSource>(camera).clip = Clip("game_bgm");

    GameObject sceneObj = Obj("SceneControl");
    With<AudioSource>(sceneObj);
    SceneControl scene = With<SceneControl>(sceneObj);
    // One clip per SceneControl.SE value below NUM, so index i holds the clip named after (SE)i in
    // lower case.
    scene.audio_clips = Enumerable.Range(0, (int)SceneControl.SE.NUM).Select(i => Clip(((SceneControl.SE)i).ToString().ToLower())).ToArray();
    // One Material per Block.COLOR_TYPE name, in the order Enum.GetNames gives, which is by enum
    // value.
    scene.block_materials = Enum.GetNames(typeof(Block.COLOR_TYPE)).Select(n => new Material { name = n }).ToArray();
    GameObject block = Obj("StackBlock");
    block.transform.position = At(-1.25f, -0.5f);
    block.transform.localScale = At(0.5f, 0.5f, 0.5f);
    StackBlock stack = With<StackBlock>(block);
    // Disabled, so a cloned block gets no Start call from StartAll until something enables the
    // tween.
    With<TweenScale>(block).enabled = false;
    With<SphereCollider>(block).radius = 0.25f;
    With<MeshRenderer>(block);
    GameObject waku = Obj("Waku");
    With<WakuScriput>(waku);
    // Waku becomes a prefab before the block does, so the block's waku field points outside the
    // block's own tree. Engine.Copy therefore leaves it pointing at this prefab in every clone.
    stack.waku = Engine.Prefab(waku);
    // Engine.Prefab takes the block out of the scene list, so its behaviours get no Awake, Start
    // or Update; only clones made from it run.
    scene.StackBlockPrefab = Engine.Prefab(block);
    GameObject vanish = Obj("VanishEffectControl", tag: "VanishEffectControl");
    With<VanishEffectControl>(vanish).vanishEffect = Effect("VanishEffect", 0.5f);

    // Twelve enemy sprites named "0" to "11", all 64 square; the enemy starts on "0".
    UIAtlas enemyAtlas = Atlas("EnemyAtlas", 64, Enumerable.Range(0, 12).Select(i => i.ToString()).ToArray());
    Sprite("Background", null, "battle_bg");
    UISprite enemy = Sprite("Enemy", null, "0");
    enemy.transform.position = At(0f, 1.5f);
    EnergyBar enemyHP = With<EnergyBar>(Obj("EnemyHP"));
    GameObject countDown = Obj("CountDown");
    UILabel countDownLabel = With<UILabel>(countDown);
    // Starts inactive, so Show and Click do not see the player HP bar until something activates
    // it.
    GameObject hpBar = Obj("HPbar", active: false);
    EnergyBar playerHP = With<EnergyBar>(hpBar);
    GameObject elementBar = Sprite("ElementBar", null, "element_bar").gameObject;
    GameObject backSheet = Sprite("BackSheet", null, "back_sheet", false).gameObject;
    // A second object with the same sprite as BackSheet. The tutorial and the state controller's
    // backSeet get this one; the GUI and backSheet get the other.
    GameObject backSeet = Sprite("BackSeet", null, "back_sheet", false).gameObject;
    GameObject shotPoint = Sprite("Player", null, "player").gameObject;
    shotPoint.transform.position = At(0f, -0.2f);

    GameObject deadObj = Obj("DeadEnemy", active: false);
    DeadEnemy dead = With<DeadEnemy>(deadObj);
    GameObject targetObj = Obj("EnemyTarget");
    // The target sits on the enemy with radius 0.3, and a magic ball has radius 0.1 and a
    // Rigidbody. Engine.Physics therefore fires when a ball comes within 0.3 + 0.1 = 0.4 of the
    // enemy's position (0, 1.5).
    targetObj.transform.position = enemy.transform.position;
    With<SphereCollider>(targetObj).radius = 0.3f;
    EnemyTarget target = With<EnemyTarget>(targetObj);
    target.enemyHP = enemyHP;
    target.enemy = enemy.gameObject;
    target.scene_control = scene;
    // Four hit effects in the order Fire, Ice, Wind, Rock, the same order as battle.magicBalls.
    target.hitEff = new[] { "Fire", "Ice", "Wind", "Rock" }.Select(n => Effect(n + "Hit", 0.5f)).ToArray();

    InstanceText instance = With<InstanceText>(Obj("InstanceText"));
    instance.transform.position = At(0f, 1.8f);
    target.instanceText = instance;
    instance.enemyHP = enemyHP;
    instance.defaltFontSize = 30;
    GameObject damageText = Effect("DamageText", 1f);
    With<UILabel>(damageText);
    instance.text = damageText;
    instance.totalDamage = Label("TotalDamage", null, "", false);
    instance.totalDamageAnimation = With<Animation>(instance.totalDamage.gameObject);
    instance.exAttackColorTop = new Color[4];
    instance.exAttackColorButtom = new Color[4];
    instance.exAttackColorEffect = new Color[4];
    instance.damageTextParent = Obj("DamageTexts");
    instance.deadEnemyTexture = deadObj;
    instance.scene_control = scene;

    BattleController battle = With<BattleController>(Obj("BattleController"));
    instance.butlecontroller = battle;
    battle.atlas = enemyAtlas;
    battle.enemySprite = enemy;
    battle.enemyHP = enemyHP;
    battle.playerHP = playerHP;
    battle.countDownLabel = countDownLabel;
    // Ball runs once per name, giving four prefabs; none of them is in the scene.
    battle.magicBalls = new[] { "FireBall", "IceBall", "WindowBall", "RockBall" }.Select(Ball).ToArray();
    battle.enemyTarget = targetObj;
    battle.shotPoint = shotPoint;
    battle.scene_control = scene;

    dead.atlas = enemyAtlas;
    dead.deadEnemySprite = With<UISprite>(deadObj);
    dead.defoltEnemySprite = enemy.gameObject;
    dead.deadEff = Effect("DeadEffect", 0.5f);
    dead.enemyTarget = targetObj;
    dead.scene_control = scene;
    GameObject coin = Sprite("GoldCoin", null, "coin").gameObject;
    With<Rigidbody>(coin);
    With<TweenScale>(coin);
    With<GoldCoin>(coin).hideEff = Effect("GetGoldEffect", 0.5f);
    // The coin is built with a Rigidbody, so Engine.Physics moves each clone by its velocity, then
    // it is taken out of the scene as the prefab.
    dead.Gold = Engine.Prefab(coin);

    GUIControoler gui = With<GUIControoler>(Obj("GUIControoler"));
    gui.ComboObj = Obj("Combo", active: false);
    With<Animation>(gui.ComboObj);
    gui.comboLabel = Label("ComboLabel", gui.ComboObj, "");
    Label("ComboText", gui.ComboObj, "Combo");
    gui.showTime = 1f;
    gui.showWaitTime = 0.1f;
    gui.backSheet = backSheet;

    // Result and its children stay hidden until activated. SubButton inside it starts inactive
    // too, so its Title and Retry buttons cannot be clicked until both are active.
    GameObject resultObj = Obj("Result", active: false);
    With<Ranking>(resultObj);
    Result result = With<Result>(resultObj);
    result.Scorelabel = Label("Score", resultObj, "");
    result.ExpToplabel = Label("Exp", resultObj, "");
    result.ExpButtomlabel = Label("NextExp", resultObj, "");
    result.nokorilabel = Label("Nokori", resultObj, "");
    result.bestScoreText = Label("BestScore", resultObj, "");
    result.GetGoldlabel = Label("GetGold", resultObj, "");
    result.uislder = With<UISlider>(Obj("ExpSlider", resultObj));
    result.BestScoreIcon = Sprite("BestScoreIcon", resultObj, "new_record", false).gameObject;
    result.LVUpText = Label("LVUpText", resultObj, "レベルアップ", false).gameObject;
    With<Animation>(result.LVUpText);
    result.subButton = Obj("SubButton", resultObj, false);
    Button("BackTitleButton", result.subButton, "Title");
    Button("RetryButton", result.subButton, "Retry");
    result.scene_control = scene;
    result.adController = admob;

    StateController state = With<StateController>(Obj("StateController"));
    state.result = resultObj;
    state.HPbar = hpBar;
    state.elementBar = elementBar;
    state.backSheet = backSheet;
    state.countDownObj = countDown;
    state.GameOverTitle = Label("GameOverTitle", null, "GAME OVER", false).gameObject;
    state.StartText = Label("StartText", null, "READY", false).gameObject;
    With<Animation>(state.StartText);
    With<TweenScale>(state.StartText).enabled = false;
    state.tutorealObj = Sprite("Tutoreal", null, "tutoreal", false).gameObject;
    With<Tutoreal>(state.tutorealObj).backSeet = backSeet;
    state.enemySplite = enemy;
    state.Plincese = Sprite("Plincese", null, "princess", false).gameObject;
    With<Plincese>(state.Plincese);
    state.playerHp = playerHP;
    state.sceneController = scene;
    state.mainCamera = camera;
    // Button returns the caption label, so its parent is the StopButton object itself.
    state.StopButton = Button("StopButton", null, "II").transform.parent.gameObject;
    state.backSeet = backSeet;
    state.soundButton = Obj("SoundButton");
    With<UIButton>(state.soundButton).normalSprite = "Buttons_Sound";
  }

  /// <summary>An effect prefab that removes itself when its particles stop.</summary>
  static GameObject Effect(string name, float duration)
  {
    GameObject effect = Obj(name);
    // The particle system's length in seconds: 0.5 for the hit, dead and coin effects, 1 for the
    // damage text.
    With<ParticleSystem>(effect).duration = duration;
    With<FruitEffect>(effect);
    return Engine.Prefab(effect);
  }

  /// <summary>A magic ball prefab, facing up towards the enemy row.</summary>
  static GameObject Ball(string name)
  {
    GameObject ball = Obj(name);
    ball.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
    MagicBall magic = With<MagicBall>(ball);
    // The four balls share the same speed, turn and collider settings; only the name differs.
    magic.moveSpeed = 3f;
    magic.missileAddAcceleration = 3f;
    magic.turnRate = 6f;
    magic.turnRateAcceleration = 10f;
    With<ParticleSystem>(ball);
    With<Rigidbody>(ball);
    With<SphereCollider>(ball).radius = 0.1f;
    return Engine.Prefab(ball);
  }
}
