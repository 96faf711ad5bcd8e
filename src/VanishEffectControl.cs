using UnityEngine;

/// <summary>
/// Plays the vanish effect where a block vanished.
/// </summary>
public class VanishEffectControl : MonoBehaviour
{
  public GameObject vanishEffect;

  public void createEffect(Vector3 pos)
  {
    Instantiate(vanishEffect, pos, vanishEffect.transform.rotation);
  }
}
