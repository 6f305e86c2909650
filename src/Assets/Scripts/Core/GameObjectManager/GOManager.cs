using System;
using System.Collections.Generic;
using Assets.Scripts.Core.SpriteManager;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Scripts.Core.GameObjectManager
{
    /// <summary>
    /// Helpers for loading, parenting, placing and finding game objects; most also serve as
    /// extension methods on GameObject.
    /// </summary>
    public static class GOManager
    {
        public enum FacingDirection
        {
            UP,
            RIGHT
        }

        // Depth per world unit of height: lower objects get a smaller z and so draw in front.
        private const float Z_PER_Y = 0.01f;

        // Prefabs are read from the root of the Resources folders.
        private static string _prefabPath = string.Empty;

        public static void Init()
        {
            _prefabPath = string.Empty;
        }

        public static string GetPrefabPath()
        {
            return _prefabPath;
        }

        /// <summary>
        /// The prefab itself, not an instance; null when the resource is missing.
        /// </summary>
        public static GameObject Load(string path)
        {
            return Resources.Load(path) as GameObject;
        }

        /// <summary>
        /// A new instance of the prefab at path, put under parent (keeping its local placement)
        /// when one is given; null when the resource is missing.
        /// </summary>
        public static GameObject LoadFromResources(string path, GameObject parent = null)
        {
            GameObject prefab = Load(path);
            if (prefab == null)
                return null;
            GameObject go = Instantiate(prefab);
            if (parent != null)
                SetParent(parent, go, true);
            return go;
        }

        public static GameObject Instantiate(GameObject prefab)
        {
            return Object.Instantiate(prefab) as GameObject;
        }

        /// <summary>
        /// The direct child with this name, or null.
        /// </summary>
        public static GameObject GetChildByName(this GameObject parent, string name)
        {
            Transform child = parent.transform.Find(name);
            return child != null ? child.gameObject : null;
        }

        public static List<GameObject> GetAllChilds(this GameObject parent)
        {
            var list = new List<GameObject>();
            for (int i = 0; i < parent.transform.childCount; i++)
                list.Add(parent.transform.GetChild(i).gameObject);
            return list;
        }

        public static void DeactivateAllChilds(GameObject parent)
        {
            foreach (GameObject child in GetAllChilds(parent))
                child.SetActive(false);
        }

        public static void DestroyAllChilds(this GameObject parent)
        {
            foreach (GameObject child in GetAllChilds(parent))
                Object.Destroy(child);
        }

        public static void Destroy(this GameObject go)
        {
            if (go != null)
                Object.Destroy(go);
        }

        public static void SetActive(GameObject go, bool value)
        {
            if (go != null)
                go.SetActive(value);
        }

        /// <summary>
        /// Puts child under parent (a null parent moves it to the scene root). keepLocal true keeps
        /// the child's local position, rotation and scale; false keeps where it stands in the world.
        /// </summary>
        public static void SetParent(this GameObject parent, GameObject child, bool keepLocal = true)
        {
            child.transform.SetParent(parent != null ? parent.transform : null, !keepLocal);
        }

        public static void SetX(this GameObject go, float x, bool local = true)
        {
            Vector3 p = local ? go.transform.localPosition : go.transform.position;
            SetPosition(go, new Vector3(x, p.y, p.z), local);
        }

        public static void SetY(this GameObject go, float y, bool local = true)
        {
            Vector3 p = local ? go.transform.localPosition : go.transform.position;
            SetPosition(go, new Vector3(p.x, y, p.z), local);
        }

        public static void SetZ(this GameObject go, float z, bool local = true)
        {
            Vector3 p = local ? go.transform.localPosition : go.transform.position;
            SetPosition(go, new Vector3(p.x, p.y, z), local);
        }

        /// <summary>
        /// Sets the world z to the depth that the object's height gives (see FixZIndex).
        /// </summary>
        public static void SetZ(this GameObject go)
        {
            SetZ(go, FixZIndex(go.transform), false);
        }

        public static void SetPosition(this GameObject go, Vector3 position, bool local = true)
        {
            if (local)
                go.transform.localPosition = position;
            else
                go.transform.position = position;
        }

        public static void SetScale(this GameObject go, Vector3 scale)
        {
            go.transform.localScale = scale;
        }

        /// <summary>
        /// Sets the alpha of every tk2d sprite and text mesh on the object and under it.
        /// </summary>
        public static void SetAlpha(this GameObject go, float alpha)
        {
            foreach (tk2dBaseSprite sprite in go.GetComponentsInChildren<tk2dBaseSprite>(true))
                sprite.SetAlpha(alpha);
            foreach (tk2dTextMesh text in go.GetComponentsInChildren<tk2dTextMesh>(true))
                text.SetAlpha(alpha);
        }

        /// <summary>
        /// The depth for an object by its world height, so that lower objects draw in front: y 200
        /// gives z 2.
        /// </summary>
        public static float FixZIndex(this Transform transform)
        {
            return transform.position.y * Z_PER_Y;
        }

        /// <summary>
        /// World offset from a to b.
        /// </summary>
        public static Vector3 Distance(GameObject a, GameObject b)
        {
            return b.transform.position - a.transform.position;
        }

        /// <summary>
        /// The rotation about z that turns the side named by direction from from towards to.
        /// </summary>
        public static Quaternion FaceObject(Vector2 from, Vector2 to, FacingDirection direction)
        {
            float angle = (float)Math.Atan2(to.y - from.y, to.x - from.x) * Mathf.Rad2Deg;
            if (direction == FacingDirection.UP)
                angle -= 90f;
            return Quaternion.Euler(0f, 0f, angle);
        }
    }
}
