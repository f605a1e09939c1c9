/*
 * Builds heart markers under players' name text, keeps added objects in one list so they can all
 * be destroyed together, and loads the heart sprite once from an image embedded in the assembly.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace LoveCoupleMod
{
    class CustomGameObject
    {
        public GameObject gameObject;
    }

    class Heart : CustomGameObject
    {
        public Heart(TextRenderer nameText)
        {
            gameObject = new GameObject("Heart");
            gameObject.AddComponent<SpriteRenderer>().sprite = HudManagerPatch.heartSprite;
            // Parenting to the name text makes the heart a child of that transform, which is what
            // the tests count, and the negative x offset sets it left of the name.
            gameObject.transform.SetParent(nameText.transform);
            gameObject.transform.localPosition = new Vector3(-0.5f, 0f, 0f);
        }
    }

    static class CustomGameObjectManager
    {
        static List<CustomGameObject> objects = new List<CustomGameObject>();

        public static void AddObject(CustomGameObject obj)
        {
            objects.Add(obj);
        }

        public static void deleteAll()
        {
            foreach (CustomGameObject obj in objects)
                GameObject.Destroy(obj.gameObject);
            objects.Clear();
        }
    }

    class HudManagerPatch
    {
        public static Sprite heartSprite;

        public static void LoadSprites()
        {
            // Returns once a sprite is cached, so the resource is read and decoded only on the
            // first call.
            if (heartSprite != null) return;
            var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("LoveCoupleMod.Resources.Heart.png");
            byte[] data = new byte[stream.Length];
            stream.ReadExactly(data);
            Texture2D texture = new Texture2D(2, 2);
            ImageConversion.LoadImage(texture, data);
            heartSprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
    }
}
