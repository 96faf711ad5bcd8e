// The host's TutorealScene: the opening story, six steps, in Japanese and English.
using UnityEngine;

public static partial class Host
{
  /// <summary>
  /// Launch registers this under "TutorealScene". Everything here is a scene root, so the next
  /// scene load destroys it all.
  /// </summary>
  static void TutorealScene()
  {
    Sprite("Background", null, "story_bg");
    TweenAlpha startFeed = With<TweenAlpha>(Obj("StartFeed"));
    // Disabled, so its tween gets no Start until it is enabled.
    startFeed.enabled = false;
    UISprite player = Sprite("Player", null, "player");
    UISprite plincese = Sprite("Plincese", null, "princess");
    plincese.flip = UIBasicSprite.Flip.Horizontally;
    UISprite demon = Sprite("Demon", null, "demon");
    demon.flip = UIBasicSprite.Flip.Horizontally;

    SceanController sean = With<SceanController>(Obj("SceanController"));
    sean.Player = With<Animation>(player.gameObject);
    sean.Plinsecce = With<Animation>(plincese.gameObject);
    sean.Demon = With<Animation>(demon.gameObject);
    sean.playerIcon = Sprite("PlayerIcon", null, "emotion-icon1");
    sean.plinceseIcon = Sprite("PlinceseIcon", null, "emotion-icon1");
    // Pointer and Feed start inactive.
    sean.pointer = Sprite("Pointer", null, "pointer", false).gameObject;
    sean.text = Label("StoryText", null, "");
    sean.startFeed = startFeed;
    sean.feed = Sprite("Feed", null, "black", false).gameObject;
    // Six times, one per story step: the first is 1 and the rest are 1.5.
    sean.seanTime = new[] { 1f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f };
    sean.audio = With<AudioSource>(sean.gameObject);
    sean.audio.clip = Clip("story_bgm");
    // A bare UIButton with the Buttons_Sound sprite, which Show prints beside the button.
    sean.soundButton = With<UIButton>(Obj("SoundButton"));
    sean.soundButton.normalSprite = "Buttons_Sound";
    // Six Japanese lines and six English lines at matching indexes, one per step, the same count
    // as seanTime.
    sean.textJp = new[] {
      "むかしむかし、小さな王国に見習い魔法使いとお姫さまが暮らしていました。",
      "ふたりは毎日なかよく過ごしていました。",
      "ところがある日、魔王があらわれました！",
      "魔王はお姫さまをさらっていってしまいました！",
      "見習い魔法使いはお姫さまを助ける旅に出ます。",
      "ブロックをつなげて魔法で敵をたおそう！"
    };
    sean.textEn = new[] {
      "Long ago, an apprentice wizard and a princess lived in a small kingdom.",
      "The two of them spent every day together.",
      "But one day, the Demon appeared!",
      "The Demon carried the princess away!",
      "The apprentice wizard sets out to save her.",
      "Connect the blocks and defeat the enemies with magic!"
    };
  }
}
