/*
 * Defines an empty MonoBehaviour component that adds no fields, methods or per-frame logic.
 */
using UnityEngine;
public class uteMapEditorEngine : MonoBehaviour
{
}
