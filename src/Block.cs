using UnityEngine;

public class Block
{
  // The four elements in EnemyTarget's order, then heal.
  public enum COLOR_TYPE
  {
    FIRE,
    ICE,
    WIND,
    ROCK,
    HEAL
  }

  // One per colour, set by SceneControl.
  public static Material[] materials;
}
