// Stand-in for the 2D UI toolkit's camera, camera anchor and mask (outside code, not available here).
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    public static tk2dCamera Instance { get; private set; }

    [SerializeField] private Rect _screenExtents = new Rect(-1024f, -768f, 2048f, 1536f);

    public Rect ScreenExtents { get => _screenExtents; set => _screenExtents = value; }

    private void Awake()
    {
        Instance = this;
    }
}

public class tk2dCameraAnchor : MonoBehaviour
{
    [SerializeField] private Camera _anchorCamera;

    public Camera AnchorCamera { get => _anchorCamera; set => _anchorCamera = value; }
}

public class tk2dUIMask : MonoBehaviour
{
}
