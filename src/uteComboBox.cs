/*
 * Declares an empty plain class with no fields or methods, not derived from MonoBehaviour.
 */
using UnityEngine;

public class uteComboBox
{
}
