/*
 * Empty component with only an explicit constructor; it adds no behaviour.
 */
using UnityEngine;

public class TrashFactoryAreaTrigger : MonoBehaviour
{

    public TrashFactoryAreaTrigger()
    {
    }
}
