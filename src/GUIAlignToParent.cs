/*
 * Each LateUpdate places this object at half the parent sprite's rendered width plus m_Offset.x,
 * and at its starting y and z with m_Offset.y added to y.
 */
using UnityEngine;

public class GUIAlignToParent : MonoBehaviour
{
    [SerializeField]
    private tk2dBaseSprite m_Parent;
    private Transform m_Transform;
    private Renderer m_Renderer;
    [SerializeField]
    private Vector2 m_Offset = new Vector2(-2f, -2f);

    private Vector3 m_StartPosition;

    void Start()
    {
        this.m_Transform = this.transform;
        this.m_Renderer = m_Parent.GetComponent<Renderer>();
        this.m_StartPosition = m_Transform.localPosition;
    }
	
    void LateUpdate()
    {
        // Example: a renderer 40 units wide with the default offset gives x = 20 - 2 = 18 and y =
        // start y - 2.
        if (m_Renderer != null)
            m_Transform.localPosition = new Vector3(Mathf.Abs(m_Renderer.bounds.center.x - m_Renderer.bounds.max.x) + m_Offset.x,
                    m_StartPosition.y + m_Offset.y, m_StartPosition.z);
    }
}
