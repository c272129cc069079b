using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

// The shortest host that does the engine's part: it makes the scene, starts the game's Init, feeds
// it input one frame at a time and tells what was drawn anew.
public class Host
{
    public const float frame = 0.02f;

    private static Dictionary<byte[], string> DicImage = null;

    private Init init;
    private Dictionary<GameObject, string> DicDrawn = new Dictionary<GameObject, string>();

    //**************************************************************
    public Host()
    {
        GameObject goCamera = new GameObject("Main Camera");
        goCamera.AddComponent<Camera>();

        init = new GameObject("Init").AddComponent<Init>();
        Call(init, "Awake");
        Call(init, "Start");
    }

    //**************************************************************
    // The engine calls a script's messages by name, the private ones too.
    public static void Call(MonoBehaviour mb, string message)
    {
        mb.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(mb, null);
    }

    //**************************************************************
    // One frame with the command's press: "click NAME", "touch NAME" or "key KEY". False for a
    // command it does not know.
    public bool Send(string line)
    {
        string[] ss = line.Trim().Split(' ', 2);
        if (ss.Length < 2) { return false; }

        if (ss[0] == "key")
        {
            KeyCode key;
            if (!Enum.TryParse(ss[1], out key)) { return false; }
            Input.LstKey.Add(key);
        }
        else if ((ss[0] == "click") || (ss[0] == "touch"))
        {
            GameObject go = GameObject.Find(ss[1]);
            if (go == null) { return false; }

            Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
            if (ss[0] == "click")
            {
                Input.mouseDown = true;
                Input.mousePosition = p;
            }
            else { Input.LstTouch.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(p.x, p.y) }); }
        }
        else { return false; }

        Frame();
        return true;
    }

    //**************************************************************
    public void Frame()
    {
        Time.deltaTime = frame;
        Call(init, "Update");
        Input.Clear();
    }

    //**************************************************************
    public void Frames(float seconds)
    {
        int num = (int)Math.Round(seconds / frame);
        for (int i = 0; i < num; i++) { Frame(); }
    }

    //**************************************************************
    // The command, then half a second of frames, so the press effect, the click delay and the
    // computer's reply finish; returns what was drawn anew.
    public string Run(string line)
    {
        if (!Send(line)) { return "unknown: " + line + "\n"; }
        Frames(0.5f);
        return Drawn(true);
    }

    //**************************************************************
    // The camera and every drawn object, or with fChanged only the objects drawn anew since the
    // last call.
    public string Drawn(bool fChanged)
    {
        StringBuilder sb = new StringBuilder();
        if (!fChanged)
        {
            Camera cam = Camera.main;
            if (cam != null)
            {
                sb.Append("Main Camera " + Pos(cam.gameObject.transform.position) + " orthographic=" + cam.orthographic +
                          " clearFlags=" + cam.clearFlags + " background=" + Col(cam.backgroundColor) + "\n");
            }
        }

        foreach (GameObject go in GameObject.LstScene)
        {
            string ss = Describe(go);
            if (ss == null) { continue; }

            string old;
            if (fChanged && DicDrawn.TryGetValue(go, out old) && (old == ss)) { continue; }
            DicDrawn[go] = ss;
            sb.Append(ss + "\n");
        }
        return sb.ToString();
    }

    //**************************************************************
    // name, position, scale, colour, and the Res image by field name or the texture's size
    public static string Describe(GameObject go)
    {
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        if ((sr == null) || (sr.sprite == null)) { return null; }

        string ss = go.name + " " + Pos(go.transform.position) + " scale=" + Vec(go.transform.localScale) +
                    " color=" + Col(sr.color);
        Texture2D tex = sr.sprite.texture;
        string image = Image(tex.image);
        if (image != null) { return ss + " image=" + image; }
        return ss + " size=" + tex.width + "x" + tex.height;
    }

    //**************************************************************
    // The name of the Res field that holds these very bytes, or null.
    public static string Image(byte[] ba)
    {
        if (DicImage == null)
        {
            DicImage = new Dictionary<byte[], string>(ReferenceEqualityComparer.Instance);
            foreach (FieldInfo fi in typeof(Res).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                DicImage[(byte[])fi.GetValue(null)] = fi.Name;
            }
        }

        string name;
        if ((ba != null) && DicImage.TryGetValue(ba, out name)) { return name; }
        return null;
    }

    //**************************************************************
    private static string Pos(Vector3 v) { return "pos=" + Vec(v); }

    private static string Vec(Vector3 v)
    {
        return "(" + Num(v.x) + ", " + Num(v.y) + ", " + Num(v.z) + ")";
    }

    private static string Num(float f) { return f.ToString("0.###", CultureInfo.InvariantCulture); }

    private static string Col(Color32 c) { return c.r + "," + c.g + "," + c.b + "," + c.a; }
}
