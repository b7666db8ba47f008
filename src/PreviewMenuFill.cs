using UnityEngine;

/// <summary>
/// Marks a page's preview fill, drawn while an arrow toward that page is held.
/// </summary>
[RequireComponent(typeof(Renderer))]
public class PreviewMenuFill : MonoBehaviour
{
}
