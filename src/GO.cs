/*
 * Static helpers that build sprite GameObjects, either as a sized rectangle tinted with a color or
 * from PNG bytes, and show or hide three cached overlay objects. The first ON call for an overlay
 * creates its object and stores it in a static field. Later ON calls only move that object back to
 * its display position. OFF calls park the object at y = 100 instead of destroying it, and do
 * nothing if ON has never run.
 */
using UnityEngine; // GameObject - Sprite

public class GO : MonoBehaviour {
    public static Color32 Color_bg = new Color32(148, 148, 148, 255);
    public static Color32 ColorDarkBlue = new Color32(17, 17, 137, 255);
    public static Color32 ColorRed = new Color32(255, 0, 0, 255);
    public static Color32 ColorDarkViolet = new Color32(148, 0, 211, 255);
    public static Color32 ColorClick = new Color32(61, 180, 255, 255);
    public static Color32 ColorWhite = new Color32(255, 255, 255, 255);
    /// <summary>
    /// Stays null until the first ONrepStart, which is the only place that assigns it.
    /// </summary>
    private static GameObject GOrepStart = null;
	public static GameObject GOrepUpdate = null;
    private static GameObject GOwin = null;

    /// <summary>
    /// The first call creates a 440x10 red sprite at (0, 5, 1). Each later call reuses that object,
    /// so there is never more than one.
    /// </summary>
    public static void ONrepStart() {
        if (GOrepStart == null) {
            GOrepStart = CreateSprite("repStart", ColorRed,
                new Vector3(0, 5, 1), 440, 10, false);
        } else {
            GOrepStart.transform.position = new Vector3(0, 5, 1);
        }
    }
    public static void OFFrepStart() {
        if (GOrepStart != null) {
            // Hiding only moves the object, so its sprite and texture stay in memory for the next
            // ONrepStart.
            GOrepStart.transform.position = new Vector3(0, 100, 1);
        }
    }
    public static void ONrepUpdate() {
        if (GOrepUpdate == null) {
            // Placed at y = 4.9, just below the repStart bar at y = 5.
            GOrepUpdate = CreateSprite("repUpdate", ColorDarkViolet,
                new Vector3(0, 4.9f, 1), 440, 10, false);
        } else {
            GOrepUpdate.transform.position = new Vector3(0, 4.9f, 1);
        }
    }
    public static void OFFrepUpdate() {
        if (GOrepUpdate != null) {
            GOrepUpdate.transform.position = new Vector3(0, 100, 1);
        }
    }
    public static void ONwin() {
        if (GOwin == null) {
            // The image comes from the bytes in Res.win, drawn at three times its size by the (3,
            // 3) scale.
            GOwin = CreateSprite("win", Res.win,
                new Vector3(0, 0, -3), new Vector3(3, 3), false);
        } else {
            GOwin.transform.position = new Vector3(0, 0, -3);
        }
    }
    public static void OFFwin() {
        if (GOwin != null) {
            // Hiding parks the object at z = 1, not at its shown z of -3. ONwin sets the full
            // position again, so this does not matter.
            GOwin.transform.position = new Vector3(0, 100, 1);
        }
    }

    public static GameObject CreateSprite(string name, Color32 color, Vector3 position, int width, int height, 
                                          bool fCollider) {
        // Builds a sprite covering the whole new width x height texture with a centred pivot, so
        // position is the rectangle's centre and color is applied as the renderer tint.
        GameObject go = new GameObject(name);
        go.transform.position = position;
        go.transform.localScale = new Vector3(1, 1, 1);

        SpriteRenderer spriteRenderer = go.AddComponent<SpriteRenderer>();
        Texture2D texture = new Texture2D(width, height);

        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        spriteRenderer.sprite = sprite;
        spriteRenderer.color = color;

        if (fCollider) {
            BoxCollider boxCollider = go.AddComponent<BoxCollider>();
            // Keeps the x and y size the collider got when it was added and sets only its depth to
            // 0.1.
            boxCollider.size = new Vector3(boxCollider.size.x, boxCollider.size.y, 0.1f);
        }
        go.isStatic = true;
        return go;
    }

    public static GameObject CreateSprite(string name, byte[] image, Vector3 position, Vector3 scale, bool fCollider) {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        go.transform.localScale = scale;
        SpriteRenderer spriteRenderer = go.AddComponent<SpriteRenderer>();

        // The 0x0 size is a placeholder, because LoadImage resizes the texture to the PNG's own
        // dimensions.
        Texture2D texture = new Texture2D(0, 0);
        texture.LoadImage(image); // загружаем PNG в текстуру

        // Используем текстуру для создания спрайта и отображаем этот спрайт в SpriteRenderer
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        spriteRenderer.sprite = sprite;

        if (fCollider) {
            BoxCollider boxCollider = go.AddComponent<BoxCollider>();
            boxCollider.size = new Vector3(boxCollider.size.x, boxCollider.size.y, 0.1f);
        }
        go.isStatic = true;
        return go;
    }

    public static void SetSprite(Color32 color, GameObject spriteGO) {
        // Changes only the tint; the sprite and texture are left as they are.
        spriteGO.GetComponent<SpriteRenderer>().color = color;
    }

    /// <summary>
    /// Builds a new texture and sprite on each call and destroys the ones shown before; the scale
    /// and position of the object stay as they were.
    /// </summary>
    public static void SetSprite(byte[] image, GameObject spriteGO) {
        SpriteRenderer spriteRenderer = spriteGO.GetComponent<SpriteRenderer>();
        // An object with no sprite yet skips cleanup. Destroy is deferred, so the old texture and
        // sprite go away at the end of the frame.
        if (spriteRenderer.sprite != null) {
            Destroy(spriteRenderer.sprite.texture);
            Destroy(spriteRenderer.sprite);
        }
        Texture2D texture = new Texture2D(0, 0);
        texture.LoadImage(image); // загружаем PNG в текстуру

        // Используем текстуру для создания спрайта и отображаем этот спрайт в SpriteRenderer
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        spriteRenderer.sprite = sprite;
    }
}
