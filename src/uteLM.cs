/*
 * Defines an empty MonoBehaviour subclass with no fields, methods or Unity message handlers.
 */
using UnityEngine;

public class uteLM : MonoBehaviour
{
}
