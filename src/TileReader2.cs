/*
 * Declares a component with no members, so attaching it adds no behavior.
 */
using UnityEngine;

public class TileReader2 : MonoBehaviour
{
}
