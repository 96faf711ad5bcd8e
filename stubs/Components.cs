// Stand-in for Unity's built-in components: physics, audio, animation, particles and rendering.
// Nothing is drawn; audio prints what plays.
using System;

namespace UnityEngine
{
  public class Rigidbody : Component
  {
    public Vector3 velocity;
  }

  public class Collider : Component { }

  public class SphereCollider : Collider
  {
    public float radius = 0.5f;
  }

  public class AudioClip : Object { }

  public class AudioSource : Behaviour
  {
    public bool mute;
    public bool playOnAwake = true;
    public AudioClip clip;
    public bool isPlaying { get; private set; }
    internal bool awoken;
    public void PlayOneShot(AudioClip shot) { if (!mute) Console.WriteLine("sound: " + shot.name); }
    public void Play() { isPlaying = true; PlayOneShot(clip); }
    public void Stop() { isPlaying = false; }
  }

  public class AudioListener : Behaviour { }

  public class Animation : Behaviour
  {
    /// <summary>The clip last played, "" once stopped.</summary>
    public string playing = "";
    public void Play() { playing = "default"; }
    public void Play(string animation) { playing = animation; }
    public void Stop() { playing = ""; }
  }

  /// <summary>Plays from its start (its first check, or Play) for duration seconds.</summary>
  public class ParticleSystem : Component
  {
    public float startSize = 1f;
    public float duration = 1f;
    float startTime = float.NaN;
    public bool isPlaying
    {
      get
      {
        if (float.IsNaN(startTime)) startTime = Time.time;
        return Time.time - startTime < duration;
      }
    }
    public void Play() { startTime = Time.time; }
  }

  public class Material : Object { }

  public class MeshRenderer : Component
  {
    public Material[] materials = new Material[1];
    public Material material { get { return materials[0]; } set { materials[0] = value; } }
  }
}
