/*
 * Turns an image file on disk into a Sprite. LoadTexture reads and decodes the bytes into a
 * texture, returning null if the file is missing or can't be decoded. LoadNewSprite wraps the
 * texture in a sprite covering all of it, with the pivot at the bottom-left corner, and falls back
 * to GameMenu's PuzzleOnlineUnlocked sprite when no texture comes back. The instance property
 * finds a scene object on first use and caches it.
 */
using UnityEngine;
using System.IO;

public class IMG2Sprite : MonoBehaviour
{
    private static IMG2Sprite _instance;

    public static IMG2Sprite instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<IMG2Sprite>();
            }
            return _instance;
        }
    }

    public static Sprite LoadNewSprite(string FilePath, float PixelsPerUnit = 100.0f, SpriteMeshType spriteType = SpriteMeshType.Tight)
    {
        Texture2D SpriteTexture = LoadTexture(FilePath);
        Sprite NewSprite;

        if (SpriteTexture != null)
        {
            NewSprite = Sprite.Create(SpriteTexture, new Rect(0, 0, SpriteTexture.width, SpriteTexture.height), new Vector2(0, 0), PixelsPerUnit, 0, spriteType);
        }
        else
        {
            NewSprite = GameMenu.Instance.PuzzleOnlineUnlocked;
        }

        return NewSprite;
    }

    public static Texture2D LoadTexture(string FilePath)
    {
        if (System.IO.File.Exists(FilePath))
        {
            var fileData = File.ReadAllBytes(FilePath);

            // The 2 by 2 size is only provisional, because LoadImage resizes the texture to the
            // decoded image.
            var tex = new Texture2D(2, 2);

            if (tex.LoadImage(fileData))
                return tex;
            // A texture that failed to decode is destroyed before null is returned.
            Destroy(tex);
        }
        return null;
    }
 
}
