/*
 * Helpers that find a descendant by a slash-separated path and set its label text or colour, its
 * sprite, atlas or grey tint, or its active state, or clear its children. Each path overload
 * resolves the child through GetTransform and stops quietly when the root, the child or the
 * component is missing.
 */
using UnityEngine;

namespace Assets.Scripts.R2Core
{
    /// <summary>
    /// Shortcuts for views: find a child by "a/b/c" path under a root and change its label, sprite or
    /// active state. A path that finds nothing changes nothing.
    /// </summary>
    public static class U3DUtils
    {
        public static Transform GetTransform(this Transform root, string path)
        {
            // Transform.Find follows the path down from root's children and also finds inactive
            // objects; a null root gives null instead of throwing.
            return root == null ? null : root.Find(path);
        }

        public static GameObject GetObject(this Transform root, string path)
        {
            Transform t = GetTransform(root, path);
            return t == null ? null : t.gameObject;
        }

        static T GetComp<T>(Transform root, string path) where T : Component
        {
            Transform t = GetTransform(root, path);
            // Looks only on the found object itself, not on its children.
            return t == null ? null : t.GetComponent<T>();
        }

        public static void SetActive(this Transform root, string path, bool active)
        {
            SetActive(GetTransform(root, path), active);
        }

        public static void SetActive(Transform t, bool active)
        {
            // A null transform is ignored, so the path overload can pass a failed lookup straight
            // in, and SetActive runs only when the state differs.
            if (t != null && t.gameObject.activeSelf != active)
                t.gameObject.SetActive(active);
        }

        public static void ChangeLabelTex(this Transform root, string path, string text)
        {
            UILabel label = GetComp<UILabel>(root, path);
            if (label != null)
                label.text = text;
        }

        public static void ChangeLabelColor(this Transform root, string path, Color color)
        {
            UILabel label = GetComp<UILabel>(root, path);
            if (label != null)
                label.color = color;
        }

        public static void ChangeSprite(this Transform root, string path, string spriteName)
        {
            ChangeSprite(GetTransform(root, path), spriteName);
        }

        /// <summary>
        /// Called with one string, this extension takes it as a sprite name; with two strings, the
        /// path overload above is chosen.
        /// </summary>
        public static void ChangeSprite(this Transform t, string spriteName)
        {
            UISprite sprite = t == null ? null : t.GetComponent<UISprite>();
            if (sprite != null)
                sprite.spriteName = spriteName;
        }

        public static void ChangeSpriteAtls(this Transform root, string path, UIAtlas atlas, string spriteName)
        {
            ChangeSpriteAtls(GetTransform(root, path), atlas, spriteName);
        }

        public static void ChangeSpriteAtls(Transform t, UIAtlas atlas, string spriteName)
        {
            UISprite sprite = t == null ? null : t.GetComponent<UISprite>();
            if (sprite == null)
                return;
            // The atlas is set before the name, so the name is looked up in the new atlas.
            sprite.atlas = atlas;
            sprite.spriteName = spriteName;
        }

        /// <summary>
        /// Spelled Gray here, it forwards the sprite found at path to ChangeSpriteGrey.
        /// </summary>
        public static void ChangeSpriteGray(this Transform root, string path, bool grey)
        {
            ChangeSpriteGrey(GetComp<UISprite>(root, path), grey);
        }

        /// <summary>Grey tints the sprite grey; not grey gives it back its plain white tint.</summary>
        public static void ChangeSpriteGrey(this UISprite sprite, bool grey)
        {
            if (sprite == null)
                return;
            float v = grey ? 0.5f : 1f;
            // Only the colour channels change and alpha is kept: grey on a sprite with alpha 0.3
            // gives (0.5, 0.5, 0.5, 0.3); any earlier non-white tint is lost either way.
            sprite.color = new Color(v, v, v, sprite.color.a);
        }

        public static void RemoveAllChild(this Transform root, string path)
        {
            RemoveAllChild(GetTransform(root, path));
        }

        public static void RemoveAllChild(Transform t)
        {
            GameObjectTools.ClearChild(t);
        }
    }
}
