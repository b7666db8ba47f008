using UnityEngine;

/// <summary>
/// A menu screen.
/// </summary>
public class MenuElements : MonoBehaviour
{
}
