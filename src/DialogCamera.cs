using UnityEngine;

/// <summary>
/// The camera the dialogs are shown by; each dialog is made from its prefab under centerPosition.
/// </summary>
[RequireComponent(typeof(Camera))]
public class DialogCamera : MonoBehaviour
{
    public static DialogCamera Instance;

    public Transform centerPosition;

    private void Awake()
    {
        Instance = this;
    }

    public T CreateDailog<T>() where T : DialogBasic
    {
        return CreateDailog<T>(typeof(T).Name);
    }

    /// <summary>
    /// The prefab is the resource of that name.
    /// </summary>
    public T CreateDailog<T>(string name) where T : DialogBasic
    {
        return Place(Resources.Load<GameObject>(name)).GetComponent<T>();
    }

    public GameObject Place(GameObject prefab)
    {
        GameObject go = Instantiate(prefab, centerPosition);
        go.transform.localPosition = Vector3.zero;
        return go;
    }
}
