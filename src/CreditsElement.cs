using UnityEngine;

/// <summary>
/// One row of the credits or agreement list.
/// </summary>
public class CreditsElement : MonoBehaviour
{
    public tk2dTextMesh role;

    public tk2dTextMesh peoplename;
}
