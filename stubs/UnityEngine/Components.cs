// Stand-in for the Unity engine's built-in components and assets (UnityEngine): sprites, renderers, animators,
// colliders, canvas and camera, with no renderer or physics behind them, and the script attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    /// <summary>A blank sprite: the texture and the rect it was made from.</summary>
    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            return sprite;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class RuntimeAnimatorController : Object { }

    /// <summary>Plays nothing: the triggers it is given are recorded for the host to read.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public List<string> triggers = new List<string>();

        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    /// <summary>An orthographic camera; main is the active one tagged MainCamera.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1080;
        public int pixelHeight = 1920;

        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / pixelHeight;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - pixelWidth / 2f) * unitsPerPixel, centre.y + (position.y - pixelHeight / 2f) * unitsPerPixel, centre.z + position.z);
        }
    }
}
