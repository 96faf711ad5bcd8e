using UnityEngine;

/// <summary>
/// The board: BLOCK_NUM_X by BLOCK_NUM_Y blocks, row 0 at the top.
/// </summary>
public class StackBlockControl
{
  public static int BLOCK_NUM_X = 6;
  public static int BLOCK_NUM_Y = 5;

  public GameObject StackBlockPrefab;
  public SceneControl scene_control;
  public StackBlock[,] blocks;

  // Lays copies of the prefab out from its position, one block size apart, in random colours.
  public void create()
  {
    blocks = new StackBlock[BLOCK_NUM_X, BLOCK_NUM_Y];
    Vector3 origin = StackBlockPrefab.transform.position;
    Vector3 size = StackBlockPrefab.transform.localScale;
    for (int Y = 0; Y < BLOCK_NUM_Y; Y++)
    {
      for (int X = 0; X < BLOCK_NUM_X; X++)
      {
        Vector3 pos = new Vector3(origin.x + X * size.x, origin.y - Y * size.y, origin.z);
        GameObject obj = Object.Instantiate(StackBlockPrefab, pos, StackBlockPrefab.transform.rotation) as GameObject;
        blocks[X, Y] = obj.GetComponent<StackBlock>();
        blocks[X, Y].scene_control = scene_control;
        RandomColor(blocks[X, Y]);
      }
    }
  }

  public void update()
  {
    // A drag that has ended starts the magic.
    if (GlobalParam.PuzzleStartFlg && !GlobalParam.onActiveFlg)
    {
      GlobalParam.PuzzleStartFlg = false;
      GlobalParam.NormalAttackEndFlg = true;
    }
  }

  /// <summary>
  /// Every run of three or more of one colour in a row or column counts one combo; each block in a
  /// run counts once towards its colour's attack, vanishes and comes back in a random colour.
  /// </summary>
  public void CheckConnect()
  {
    bool[,] connected = new bool[BLOCK_NUM_X, BLOCK_NUM_Y];
    for (int Y = 0; Y < BLOCK_NUM_Y; Y++)
    {
      CheckLine(0, Y, 1, 0, BLOCK_NUM_X, connected);
    }
    for (int X = 0; X < BLOCK_NUM_X; X++)
    {
      CheckLine(X, 0, 0, 1, BLOCK_NUM_Y, connected);
    }

    bool vanished = false;
    for (int Y = 0; Y < BLOCK_NUM_Y; Y++)
    {
      for (int X = 0; X < BLOCK_NUM_X; X++)
      {
        if (connected[X, Y])
        {
          vanished = true;
          GlobalParam.attackBlockNum[(int)blocks[X, Y].color_type]++;
          scene_control.vanish_fx_control.createEffect(blocks[X, Y].transform.position);
          RandomColor(blocks[X, Y]);
        }
      }
    }
    if (vanished)
    {
      scene_control.playSe(SceneControl.SE.DROP_CONNECT);
    }
  }

  // Walks one line from (X, Y) by (dx, dy) and marks its runs of three or more.
  void CheckLine(int X, int Y, int dx, int dy, int length, bool[,] connected)
  {
    int start = 0;
    for (int i = 1; i <= length; i++)
    {
      if (i == length || blocks[X + i * dx, Y + i * dy].color_type != blocks[X + start * dx, Y + start * dy].color_type)
      {
        if (i - start >= 3)
        {
          GlobalParam.combo_num++;
          for (int j = start; j < i; j++)
          {
            connected[X + j * dx, Y + j * dy] = true;
          }
        }
        start = i;
      }
    }
  }

  void RandomColor(StackBlock block)
  {
    block.color_type = (Block.COLOR_TYPE)Random.Range(0, Block.materials.Length);
    block.GetComponent<MeshRenderer>().material = Block.materials[(int)block.color_type];
  }
}
