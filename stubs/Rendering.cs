// Stand-in for the Unity engine's rendering members that the scripts call. No renderer is rebuilt:
// a LineRenderer keeps what it is given, and a camera with nothing in view shows its background.
using System;

namespace UnityEngine
{
    public class LineRenderer : Component
    {
        public Color startColor;
        public Color endColor;
        public float startWidth;
        public float endWidth;
        private Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPositions(Vector3[] newPositions)
        {
            Array.Copy(newPositions, positions, Math.Min(newPositions.Length, positions.Length));
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    public class Camera : Component
    {
        public RenderTexture targetTexture;
        public Color backgroundColor;

        // With no target texture the engine draws to the screen, which is not here.
        public void Render()
        {
            if (targetTexture != null)
                Array.Fill(targetTexture.pixels, backgroundColor);
        }
    }

    public class RenderTexture : Object
    {
        public static RenderTexture active;
        public readonly int width;
        public readonly int height;
        internal readonly Color[] pixels;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }
    }

    public class Texture2D : Object
    {
        public readonly int width;
        public readonly int height;
        private readonly Color[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        // Copies the rectangle of the active render texture into this texture at (destX, destY).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++)
                    pixels[(destY + y) * width + destX + x] = from.pixels[((int)source.y + y) * from.width + (int)source.x + x];
            }
        }

        // Uploads to the graphics card in the engine; there is none here.
        public void Apply()
        {
        }

        public Color GetPixel(int x, int y)
        {
            return pixels[y * width + x];
        }
    }
}
