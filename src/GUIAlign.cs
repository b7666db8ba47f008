/*
 * Each frame sets this object's local x to the full rendered width of the parent sprite (twice the
 * distance from bounds centre to max), keeping its own y and z.
 */
using UnityEngine;

public class GUIAlign : MonoBehaviour {
    [SerializeField]
    private tk2dBaseSprite m_Parent;
    private Transform m_Transform;
    private Renderer m_Renderer;

    void Start()
    {
        this.m_Transform = this.transform;
        this.m_Renderer = m_Parent.GetComponent<Renderer>();
    }

    void Update()
    {
        if (m_Renderer != null)
            m_Transform.localPosition = new Vector3(Mathf.Abs(m_Renderer.bounds.center.x - m_Renderer.bounds.max.x) * 2f, m_Transform.localPosition.y, m_Transform.localPosition.z);
    }
}
