// Stand-in for the Unity engine (not the engine itself): the camera on a fixed portrait screen, and
// rays cast into the scene's box colliders.
using System;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox, SolidColor }
    //****************************************************************

    public class Camera : Component
    {
        // The screen is 540 x 960 pixels and shows 10 units of height, so one unit is 96 pixels.
        public const float screenWidth = 540f;
        public const float screenHeight = 960f;
        public const float pixelsPerUnit = screenHeight / 10f;

        public bool orthographic;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color32 backgroundColor;

        // The camera on the object named "Main Camera", or null.
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.Find("Main Camera");
                return (go == null) ? null : go.GetComponent<Camera>();
            }
        }

        //****************************************************************
        // An orthographic camera looks along +z, so the ray starts at the camera's depth under the
        // screen point and runs straight ahead.
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 c = gameObject.transform.position;
            Vector3 origin = new Vector3(c.x + ((p.x - (screenWidth / 2f)) / pixelsPerUnit),
                                         c.y + ((p.y - (screenHeight / 2f)) / pixelsPerUnit), c.z);
            return new Ray(origin, new Vector3(0f, 0f, 1f));
        }

        //****************************************************************
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = gameObject.transform.position;
            return new Vector3(((w.x - c.x) * pixelsPerUnit) + (screenWidth / 2f),
                               ((w.y - c.y) * pixelsPerUnit) + (screenHeight / 2f), w.z - c.z);
        }
    }
    //****************************************************************

    public static class Physics
    {
        // The nearest box collider whose box (size scaled by localScale, centred on the position)
        // holds the ray's point; the rays here run along +z, as the camera casts them.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float best = float.MaxValue;
            foreach (GameObject go in GameObject.LstScene)
            {
                BoxCollider bc = go.GetComponent<BoxCollider>();
                if (bc == null) { continue; }

                Vector3 p = go.transform.position;
                Vector3 s = go.transform.localScale;
                float hx = Math.Abs(bc.size.x * s.x) / 2f;
                float hy = Math.Abs(bc.size.y * s.y) / 2f;
                float hz = Math.Abs(bc.size.z * s.z) / 2f;
                if ((Math.Abs(ray.origin.x - p.x) > hx) || (Math.Abs(ray.origin.y - p.y) > hy)) { continue; }
                if (p.z + hz < ray.origin.z) { continue; }

                float dist = Math.Max(p.z - hz - ray.origin.z, 0f);
                if (dist < best)
                {
                    best = dist;
                    hit.collider = bc;
                }
            }
            return hit.collider != null;
        }
    }
}
