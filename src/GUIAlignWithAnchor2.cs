/*
 * Runs in edit mode as well. Each frame it places this object relative to the owner's local
 * position, shifted to an anchor across the owner's rendered size and minus the localPosition
 * field used as a raw offset. With no owner, the renderer stays null and Update does nothing.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class GUIAlignWithAnchor2 : MonoBehaviour
{
    public GameObject owner;
    public Vector3 localPosition;

    public Vector2 ownerAnchor = new Vector2(0.5f, 0.5f);

    private Transform m_Transform;
    private Renderer m_Renderer;

    void Start()
    {
        m_Transform = base.transform;
        m_Renderer = (owner != null) ? owner.GetComponent<Renderer>() : null;
    }

	void Update ()
	{
        if (m_Renderer != null)
        {
            Bounds b = m_Renderer.bounds;
            // Subtracting extents then adding size times anchor means anchor 0 gives owner x minus
            // half the width, 0.5 gives owner x, and 1 gives owner x plus half the width.
            m_Transform.localPosition = new Vector3(owner.transform.localPosition.x - b.extents.x + b.size.x * ownerAnchor.x - localPosition.x, owner.transform.localPosition.y - b.extents.y + b.size.y * ownerAnchor.y - localPosition.y, localPosition.z);
        }
	}
}
