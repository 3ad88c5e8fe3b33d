using UnityEngine;
[RequireComponent(typeof(SpriteRenderer))]
public class Waypoint : MonoBehaviour
{
    private Transform trans;
    private Transform next;

    // Every to call to OnDrawGizmos is required to make the lines to draw immediately and not only after moving the game window or something
    private void OnDrawGizmos()
    {
        trans = transform;

        // The next sibling in the hierarchy is used; the last one has none
        next = null;

        // This only runs when a later sibling exists, so the last waypoint draws no arrow. It
        // assumes the waypoint has a parent.
        if (trans.parent.childCount - 1 > trans.GetSiblingIndex())
            next = trans.parent.GetChild(trans.GetSiblingIndex() + 1);


        if (next != null)
            // Draw lines for gizmos to Debug walking route of AnimalBehavior animals
            DrawArrow.ForGizmo(trans.position, next.position - trans.position, Color.red, 0.25f, 20f);
    }
}
