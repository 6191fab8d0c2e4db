using System;
using UnityEngine;

namespace Example
{
    // Small helpers the scene builders share: objects, children, tags, colliders and tweens that wait to be played.
    public static class Build
    {
        public static GameObject Obj(string name, GameObject parent = null, params Type[] components)
        {
            var go = new GameObject(name, components);
            if (parent != null)
                go.transform.SetParent(parent.transform, false);
            return go;
        }

        // A UI object: its transform is a RectTransform.
        public static GameObject Ui(string name, GameObject parent = null, params Type[] components)
        {
            var types = new Type[components.Length + 1];
            types[0] = typeof(RectTransform);
            components.CopyTo(types, 1);
            return Obj(name, parent, types);
        }

        // The inactive root that holds prefab templates, as prefab assets stand outside a scene.
        public static GameObject Prefabs()
        {
            foreach (GameObject go in Engine.AllObjects)
                if (go.name == "Prefabs" && go.transform.parent == null)
                    return go;
            return Obj("Prefabs").Off();
        }

        public static GameObject At(this GameObject go, float x, float y, float z)
        {
            go.transform.position = new Vector3(x, y, z);
            return go;
        }

        public static GameObject Tagged(this GameObject go, string tag)
        {
            go.tag = tag;
            return go;
        }

        public static GameObject Off(this GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        public static BoxCollider Box(this GameObject go, float size, bool trigger)
        {
            var box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(size, size, size);
            box.isTrigger = trigger;
            return box;
        }

        // A tween placed in the scene stays still until a script plays it.
        public static T Tween<T>(this GameObject go) where T : UITweener
        {
            var tween = go.AddComponent<T>();
            tween.enabled = false;
            return tween;
        }
    }
}
