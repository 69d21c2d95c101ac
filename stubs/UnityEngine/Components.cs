// Stand-in for Unity (not on these machines): camera, physics, audio and UI components, sprites and
// textures. No renderer, physics or sound runs here.
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine;

public class Camera : Component
{
    public float orthographicSize = 5;
    float height => 2 * orthographicSize;
    float width => height * Screen.width / Screen.height;

    public Vector3 WorldToViewportPoint(Vector3 position)
    {
        Vector3 offset = position - transform.position;
        return new Vector3(offset.x / width + 0.5f, offset.y / height + 0.5f, offset.z);
    }

    public Vector3 ViewportToWorldPoint(Vector3 position) =>
        transform.position + new Vector3((position.x - 0.5f) * width, (position.y - 0.5f) * height, position.z);
}

public class Collider2D : Component { public bool isTrigger; }
public class Collision2D { public GameObject gameObject; }
/// <summary>
/// Velocity is only stored: nothing moves the body or applies gravity in this stub, unlike Unity's
/// physics.
/// </summary>
public class Rigidbody2D : Component { public Vector2 velocity; }
public class AudioSource : Component { public float volume = 1; }
public static class AudioListener { public static bool pause; }
public class Sprite : Object { }

public enum TextureFormat { RGB24 }

public class Texture2D : Object
{
    readonly int width, height;
    readonly byte[] pixels;

    /// <summary>
    /// Format and mipmap are ignored here, unlike Unity.
    /// </summary>
    public Texture2D(int width, int height, TextureFormat format, bool mipmap)
    {
        this.width = width;
        this.height = height;
        pixels = new byte[width * height * 3];
    }

    // No renderer here, so the frame read is blank.
    public void ReadPixels(Rect source, int destX, int destY) { }
    public void Apply() { }

    public byte[] EncodeToPNG()
    {
        var stream = new MemoryStream();
        new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, stream);
        return stream.ToArray();
    }
}
