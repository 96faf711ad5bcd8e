using UnityEngine;

/// <summary>
/// Title scene sounds: effects by number (0 buy, 1 equip) and the music.
/// </summary>
public class SoundController : MonoBehaviour
{
  public AudioClip[] audio_clips;
  public AudioSource se;
  public AudioSource bgm;

  public void SoundPlay(int num)
  {
    se.PlayOneShot(audio_clips[num]);
  }

  public void BGMPlayer(bool flg)
  {
    if (flg)
    {
      bgm.Play();
    }
    else
    {
      bgm.Stop();
    }
  }
}
