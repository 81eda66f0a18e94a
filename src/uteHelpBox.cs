/*
 * Declares an empty MonoBehaviour component; it holds no state and runs no code.
 */
using UnityEngine;

public class uteHelpBox : MonoBehaviour
{
}
