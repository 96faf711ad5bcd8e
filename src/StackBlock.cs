using UnityEngine;

/// <summary>
/// One block of the board. Touching a block holds it; moving over another swaps the held colour
/// there; letting go ends the drag.
/// </summary>
public class StackBlock : MonoBehaviour
{
  public Block.COLOR_TYPE color_type;
  //選択中の枠
  public GameObject waku;

  public SceneControl scene_control;

  void OnMouseDown()
  {
    // Only while the normal attack runs, before the magic flies.
    if (GlobalParam.nowStep == GlobalParam.STEP.GAME && !GlobalParam.NormalAttackEndFlg)
    {
      GlobalParam.onActiveFlg = true;
      GlobalParam.PuzzleStartFlg = true;
      GlobalParam.active_Index = scene_control.CheckIndex(this);
      GetComponent<TweenScale>().enabled = true;

      GameObject w = Instantiate(waku, transform.position, waku.transform.rotation) as GameObject;
      w.transform.parent = transform;
    }
  }

  void OnMouseEnter()
  {
    if (GlobalParam.onActiveFlg)
    {
      int[] index = scene_control.CheckIndex(this);
      scene_control.SwapIndex(GlobalParam.active_Index, index);
      GlobalParam.active_Index = index;
    }
  }

  void OnMouseUp()
  {
    GlobalParam.onActiveFlg = false;
  }
}
