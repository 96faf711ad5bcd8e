// Stand-in for Unity's math types (Vector3, Quaternion, Color, Mathf). Quaternion keeps Unity's
// Euler angles, which is all the scripts read back from it.
using System;

namespace UnityEngine
{
  public struct Vector3
  {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
  }

  public struct Quaternion
  {
    Vector3 euler;
    public static Quaternion identity { get { return new Quaternion(); } }
    public Vector3 eulerAngles { get { return euler; } }

    public static Quaternion Euler(float x, float y, float z)
    {
      return new Quaternion { euler = new Vector3(Mathf.Repeat(x, 360f), Mathf.Repeat(y, 360f), Mathf.Repeat(z, 360f)) };
    }

    /// <summary>The rotation whose forward is forward, with up (0,1,0).</summary>
    public static Quaternion LookRotation(Vector3 forward)
    {
      float m = forward.magnitude;
      if (m == 0f) return identity;
      return Euler(MathF.Asin(-forward.y / m) * Mathf.Rad2Deg, MathF.Atan2(forward.x, forward.z) * Mathf.Rad2Deg, 0f);
    }
  }

  public struct Color
  {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
  }

  public static class Mathf
  {
    public const float Deg2Rad = MathF.PI / 180f;
    public const float Rad2Deg = 180f / MathF.PI;
    public static float Cos(float f) { return MathF.Cos(f); }
    public static int Max(int a, int b) { return Math.Max(a, b); }
    public static float Repeat(float t, float length) { return t - MathF.Floor(t / length) * length; }

    /// <summary>Lerps from a to b by t (clamped to 0..1), the short way round.</summary>
    public static float LerpAngle(float a, float b, float t)
    {
      float delta = Repeat(b - a, 360f);
      if (delta > 180f) delta -= 360f;
      return a + delta * Math.Clamp(t, 0f, 1f);
    }
  }
}
