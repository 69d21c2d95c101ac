// Stand-in for Unity (not on these machines): vectors, rectangles and the maths the scripts use.
namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    // A critically damped spring towards target, stepped over one frame.
    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
    {
        // Unlike Unity's, this has no speed limit and nothing that stops an overshoot past the
        // target.
        float omega = 2 / smoothTime, x = omega * Time.deltaTime;
        float decay = 1 / (1 + x + 0.48f * x * x + 0.235f * x * x * x);
        Vector3 change = current - target;
        Vector3 temp = (currentVelocity + change * omega) * Time.deltaTime;
        currentVelocity = (currentVelocity - temp * omega) * decay;
        return target + (change + temp) * decay;
    }
}

public struct Rect
{
    /// <summary>
    /// The arguments are discarded, unlike Unity's Rect, which keeps them.
    /// </summary>
    public Rect(float x, float y, float width, float height) { }
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    public static float Sin(float f) => (float)System.Math.Sin(f);
}

public static class Random
{
    static readonly System.Random source = new System.Random();
    public static int Range(int min, int max) => source.Next(min, max);
    public static float Range(float min, float max) => min + (max - min) * source.Next(0x1000001) / 0x1000000;
}
