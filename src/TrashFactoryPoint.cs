using UnityEngine;

/// <summary>
/// Has no fields or logic. Both Unity callbacks are empty.
/// </summary>
public class TrashFactoryPoint : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
