/*
 * Keeps this object at a fixed offset from a point within the owner's renderer bounds, chosen by
 * ownerAnchor per axis (0.5, 0.5 is the centre). Start turns the authored local position into an
 * offset from that point. Update subtracts that offset from the point each frame.
 */
using UnityEngine;

public class GUIAlignWithAnchor : MonoBehaviour
{
    public GameObject owner;
    public Vector3 localPosition;

    public Vector2 ownerAnchor = new Vector2(0.5f, 0.5f);

    private Transform m_Transform;
    private Renderer m_Renderer;

    void Start()
    {
        m_Transform = base.transform;
        localPosition = base.transform.localPosition;
        m_Renderer = owner.GetComponent<Renderer>();
        if (m_Renderer != null)
        {
            Bounds b = m_Renderer.bounds;
            // Example: bounds min x 10, width 20 and anchor 0.5 give point 20; an authored x of 5
            // is stored as 15, so Update places x at 20 - 15 = 5 until the bounds move.
            localPosition = new Vector3(b.min.x + b.size.x * ownerAnchor.x - localPosition.x,  b.min.y + b.size.y * ownerAnchor.y - localPosition.y,  localPosition.z);
        }
    }

	void Update ()
	{
        if (m_Renderer != null)
        {
            Bounds b = m_Renderer.bounds;
            m_Transform.localPosition = new Vector3(b.min.x + b.size.x * ownerAnchor.x - localPosition.x, b.min.y + b.size.y * ownerAnchor.y - localPosition.y, localPosition.z);
        }
	}
}
