/*
 * Loads and saves player progress between PlayerPrefs and the GlobalParam globals. GetPlayerState
 * reads level, experience, gold, owned items and equipped items wherever their keys exist, and
 * writes defaults for missing item keys. It then takes base stats from the level's table row and
 * builds FixState by adding ItemState column 0 of the items in slots 0 and 1. SetPlayerState
 * writes the same globals back and saves.
 */
using UnityEngine;

public class GetState : MonoBehaviour {

  public static bool GetPlayerState()
  {
    // Without a saved level, PlayerLV keeps its current value, which must be a valid row of
    // playerStateTable.
    if (PlayerPrefs.HasKey("PlayerLevel"))
    {
      GlobalParam.PlayerLV = PlayerPrefs.GetInt("PlayerLevel");
    }

    GlobalParam.playerState[0] = GlobalParam.playerStateTable[GlobalParam.PlayerLV,0];
    GlobalParam.playerState[1] = GlobalParam.playerStateTable[GlobalParam.PlayerLV, 1];
    GlobalParam.playerState[2] = GlobalParam.playerStateTable[GlobalParam.PlayerLV, 2];

    if(PlayerPrefs.HasKey("PlayerExp"))
    {
      GlobalParam.PlayerExp = PlayerPrefs.GetInt("PlayerExp");
    }

    if(PlayerPrefs.HasKey("HaveGold"))
    {
      GlobalParam.haveGold = PlayerPrefs.GetInt("HaveGold");
    }

    // HaveItem is recreated at the item count, so ownership held in memory is replaced by the
    // saved values.
    GlobalParam.HaveItem = new int[ItemParam.ItemName.Length];
    for (int i = 0; i < ItemParam.ItemName.Length; i++)
    {
      if (PlayerPrefs.HasKey("HaveItem" + i))
      {
        GlobalParam.HaveItem[i] = PlayerPrefs.GetInt("HaveItem" + i);
      }
      else
      {
        // When any item key is missing, items 0 and 21 are marked owned, and HaveItem reads the
        // value just set, so the starting wand counts this session too.
        PlayerPrefs.SetInt("HaveItem" + 0,1);
        PlayerPrefs.SetInt("HaveItem" + 21, 1);
        GlobalParam.HaveItem[i] = PlayerPrefs.GetInt("HaveItem" + i);
      }
    }

    for (int i = 0; i < GlobalParam.eqierItem.Length; i++)
    {
      if (PlayerPrefs.HasKey("EquierItem" + i))
      {
        GlobalParam.eqierItem[i] = PlayerPrefs.GetInt("EquierItem" + i);
      }
      else
      {
        // A missing equip key puts item 0 in slot 0 and item 21 in slot 1, matching the default
        // owned items.
        PlayerPrefs.SetInt("EquierItem" + 0, 0);
        GlobalParam.eqierItem[0] = 0;
        PlayerPrefs.SetInt("EquierItem" + 1, 21);
        GlobalParam.eqierItem[1] = 21;
      }
    }


    // FixState reads eqierItem, so the equip loop must run first: a base of 10 plus an item value
    // of 5 gives 15.
    GlobalParam.FixState[0] = GlobalParam.playerState[0] + ItemParam.ItemState[GlobalParam.eqierItem[0], 0];
    GlobalParam.FixState[1] = GlobalParam.playerState[1] + ItemParam.ItemState[GlobalParam.eqierItem[1], 0];
    GlobalParam.FixState[2] = GlobalParam.playerState[2];

    // Defaults written above are not flushed here and stay unsaved until PlayerPrefs.Save runs, as
    // it does in SetPlayerState.
    return true;
  }

  /// <summary>
  /// Every key is overwritten from the globals, including each HaveItem entry.
  /// </summary>
  public static bool SetPlayerState()
  {
    PlayerPrefs.SetInt("PlayerLevel", GlobalParam.PlayerLV);
    PlayerPrefs.SetInt("PlayerExp", GlobalParam.PlayerExp);
    PlayerPrefs.SetInt("HaveGold", GlobalParam.haveGold);

    for (int i = 0; i < ItemParam.ItemName.Length; i++)
    {
      PlayerPrefs.SetInt("HaveItem" + i, GlobalParam.HaveItem[i]);
    }

    for (int i = 0; i < GlobalParam.eqierItem.Length; i++)
    {
      PlayerPrefs.SetInt("EquierItem" + i, GlobalParam.eqierItem[i]);
    }

    PlayerPrefs.Save();
    return true;
  }
}
