// Stand-in for the 2D UI toolkit's text mesh (outside code, not available here).
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] private string _text = "";
    [SerializeField] private Color _color = Color.white;
    [SerializeField] private int _maxChars = 255;

    public string text
    {
        get { return _text; }
        set { _text = value ?? ""; }
    }

    public Color color { get => _color; set => _color = value; }

    public int maxChars { get => _maxChars; set => _maxChars = value; }

    /// <summary>Builds the mesh; the text is already applied here.</summary>
    public void Commit()
    {
    }
}
