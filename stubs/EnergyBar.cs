// Stand-in for the Energy Bar Toolkit's HP bar: the current value, kept within 0 and the maximum.
using System;
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
  public int valueMax = 100;
  int current = 100;
  public int valueCurrent { get { return current; } set { current = Math.Clamp(value, 0, valueMax); } }
}
