// Stand-in for the 2D UI toolkit's sprites (outside code, not available here).
// All sprites share one placeholder collection of blank sprites, named on first request.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dBaseSprite : MonoBehaviour
{
    private static readonly List<string> spriteNames = new();

    [SerializeField] private int _spriteId = -1;
    [SerializeField] private Color _color = Color.white;
    [SerializeField] private Vector3 _scale = new Vector3(1f, 1f, 1f);

    public int spriteId { get => _spriteId; set => _spriteId = value; }

    public Color color { get => _color; set => _color = value; }

    public Vector3 scale { get => _scale; set => _scale = value; }

    /// <summary>Name of the shown sprite; null when none is set.</summary>
    public string CurrentSpriteName
    {
        get { return _spriteId >= 0 && _spriteId < spriteNames.Count ? spriteNames[_spriteId] : null; }
    }

    /// <summary>Id of the named sprite, added to the collection if new.</summary>
    public int GetSpriteIdByName(string name)
    {
        int id = spriteNames.IndexOf(name);
        if (id < 0)
        {
            spriteNames.Add(name);
            id = spriteNames.Count - 1;
        }
        return id;
    }

    public void SetSprite(int id)
    {
        spriteId = id;
    }

    public void SetSprite(string name)
    {
        spriteId = GetSpriteIdByName(name);
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    [SerializeField] private Vector2 _dimensions;

    public Vector2 dimensions { get => _dimensions; set => _dimensions = value; }
}
