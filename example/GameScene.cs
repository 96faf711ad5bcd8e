using UnityEngine;

public static partial class Host
{
  static void GameScene()
  {
  }
}
