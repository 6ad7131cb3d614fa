/*
 * Rounds a position to the nearest multiple of 0.5 on one axis and leaves the other axis
 * unchanged.
 */
using UnityEngine;

public class GridMovement : MonoBehaviour {
    public static Vector2 SnapToHorizontalGridline(Vector2 current_pos) {
        // For y 1.3 the remainder 0.3 exceeds 0.25, so it becomes -0.2 and y moves up to 1.5.
        float remainder = current_pos.y % 0.5f;
        if (remainder > 0.25f) {
            remainder -= 0.5f;
        }
        return new Vector2(current_pos.x, current_pos.y - remainder);
    }
    public static Vector2 SnapToVerticalGridline(Vector2 current_pos) {
        float remainder = current_pos.x % 0.5f;
        if (remainder > 0.25f) {
            remainder -= 0.5f;
        }
        return new Vector2(current_pos.x - remainder, current_pos.y);
    }
}
