// Stand-in for the Unity engine (UnityEngine): assets, rendering, physics and audio components.
// Nothing is drawn or played; each keeps what the game's scripts set and what they ask for back.
using System;
using StbImageSharp;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Decodes PNG or JPEG bytes and takes the image's size; false when they can't be read.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                var image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
                width = image.Width;
                height = image.Height;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;
        public float pixelsPerUnit;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
        }
    }

    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path)
        {
            return System.IO.File.Exists(path) ? new AssetBundle { name = path } : null;
        }
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        Material[] materials = new Material[1];

        /// <summary>
        /// Gives a copy; the array must be set back for a change to show.
        /// </summary>
        public Material[] sharedMaterials
        {
            get => (Material[])materials.Clone();
            set => materials = (Material[])value.Clone();
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Stand-in only: the frames drawn so far.
        /// </summary>
        public int renderedFrames;

        public void Render()
        {
            renderedFrames++;
        }
    }

    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Stand-in only: the clip played last.
        /// </summary>
        public AudioClip lastPlayed;

        public void PlayOneShot(AudioClip clip)
        {
            lastPlayed = clip;
        }
    }
}

namespace UnityEngine.Audio
{
    using System.Collections.Generic;

    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
    }
}
