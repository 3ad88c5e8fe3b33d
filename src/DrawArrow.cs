using UnityEngine;

/// <summary>
/// Utility class for drawing arrows
/// </summary>
public static class DrawArrow
{
    /// <summary>
    /// Draws arrow from given vector towards given direction
    /// </summary>
    /// <param name="pos">
    /// Where in space the arrow is coming from
    /// </param>
    /// <param name="direction">
    /// Where the arrow is pointed towards
    /// </param>
    public static void ForGizmo(Vector3 pos, Vector3 direction, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20.0f)
    {
        ForGizmo(pos, direction, Color.white, arrowHeadLength, arrowHeadAngle);
    }
    /// <summary>
    /// Draws arrow from given vector towards given direction
    /// </summary>
    /// <param name="pos">
    /// Where in space the arrow is coming from.
    /// </param>
    /// <param name="direction">
    /// Where the arrow is pointed towards.
    /// </param>
    /// <param name="color">
    /// The color of the arrow.
    /// </param>
    public static void ForGizmo(Vector3 pos, Vector3 direction, Color color, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20.0f)
    {
        Gizmos.color = color;
        Gizmos.DrawRay(pos, direction);

        // Rotates direction -90 degrees about Z and ignores its z component. For example, (1, 0)
        // becomes (0, -1).
        Vector3 right = new Vector3(direction.y, -direction.x);
        // A negative maxRadians turns direction away from the target. -2.3561945 rad is -135
        // degrees, so (1, 0) becomes about (-0.71, 0.71), a barb pointing back from the tip.
        right = Vector3.RotateTowards(direction, right, -2.3561945f, 0);
        Vector3 rightEnd = pos + direction;
        // The barb is drawn arrowHeadLength units long from the arrow tip at pos + direction.
        Gizmos.DrawLine(rightEnd, rightEnd + right.normalized * arrowHeadLength);

        Vector3 left = new Vector3(-direction.y, direction.x);
        // Mirrors the right barb. For (1, 0) the result is about (-0.71, -0.71).
        left = Vector3.RotateTowards(direction, left, -2.3561945f, 0);
        Vector3 leftEnd = pos + direction;
        Gizmos.DrawLine(leftEnd, leftEnd + left.normalized * arrowHeadLength);
    }
}
