/*
 * An empty component: it adds no fields, methods or behavior.
 */
using UnityEngine;

public class PlusMinusOrderUI : MonoBehaviour
{
}
