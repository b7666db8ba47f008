using UnityEngine;

/// <summary>
/// The weapon's animated parts; DropCase ejects a spent case.
/// </summary>
public class WeaponAnimationControl : MonoBehaviour
{
    public GameObject casePrefab;

    public Transform caseEjectPoint;

    public void DropCase()
    {
        GameObject spentCase = Instantiate(casePrefab);
        spentCase.transform.position = caseEjectPoint.position;
    }
}
