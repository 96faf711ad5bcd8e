// Stand-ins for the ad services (AdMob, Nend) and the score ranking service: each call prints one
// line and shows nothing.
using System;
using UnityEngine;

public class AdMob : MonoBehaviour
{
  void ShowBanner() { Console.WriteLine("ad: banner shown"); }
  void HideBanner() { Console.WriteLine("ad: banner hidden"); }
  void ShowInterStatiolBanner() { Console.WriteLine("ad: interstitial shown"); }
  void InterStatiol() { Console.WriteLine("ad: interstitial requested"); }
}

public class Nend : MonoBehaviour
{
  void Hide() { Console.WriteLine("ad: nend hidden"); }
}

public class Ranking : MonoBehaviour
{
  void ScorePost(int score) { Console.WriteLine("ranking: score " + score + " posted"); }
}
