// Stand-in for the Unity engine (not the engine itself): the scene, its objects and their components.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject
    {
        // The scene: every object made joins it, in the order made.
        public static List<GameObject> LstScene = new List<GameObject>();

        public string name;
        public bool isStatic;
        public Transform transform = new Transform();
        private List<Component> LstComp = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            LstScene.Add(this);
        }

        //****************************************************************
        public static GameObject Find(string name)
        {
            foreach (GameObject go in LstScene)
            {
                if (go.name == name) { return go; }
            }
            return null;
        }

        //****************************************************************
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            // A box collider added beside a sprite takes the sprite's size at 100 pixels per unit.
            BoxCollider bc = c as BoxCollider;
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            if ((bc != null) && (sr != null) && (sr.sprite != null))
            {
                bc.size = new Vector3(sr.sprite.rect.width / Sprite.pixelsPerUnit, sr.sprite.rect.height / Sprite.pixelsPerUnit, 0f);
            }
            LstComp.Add(c);
            return c;
        }

        //****************************************************************
        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in LstComp)
            {
                if (c is T) { return (T)c; }
            }
            return null;
        }
    }
    //****************************************************************

    public class Transform
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
    }
    //****************************************************************

    public class Object
    {
        // The stand-in holds no native memory, so there is nothing to free.
        public static void Destroy(Object obj) { }
    }
    //****************************************************************

    public class Component : Object
    {
        public GameObject gameObject;
    }
    //****************************************************************

    public class MonoBehaviour : Component { }
}
