// Stand-in for the Unity engine (not the engine itself): textures, sprites and what draws them.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width;
        public int height;
        // The bytes last loaded, so a host can tell which image a sprite shows.
        public byte[] image;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        //****************************************************************
        public bool LoadImage(byte[] data)
        {
            // A PNG starts with its 8-byte signature, then the IHDR chunk, whose width and height
            // are big-endian at bytes 16 and 20.
            byte[] sig = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if ((data == null) || (data.Length < 24)) { return false; }
            for (int i = 0; i < sig.Length; i++)
            {
                if (data[i] != sig[i]) { return false; }
            }
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            image = data;
            return true;
        }
    }
    //****************************************************************

    public class Sprite : Object
    {
        public const float pixelsPerUnit = 100f;

        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot };
        }
    }
    //****************************************************************

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color32 color = new Color32(255, 255, 255, 255);
    }
    //****************************************************************

    public class BoxCollider : Component
    {
        public Vector3 size;
    }
}
