/*
 * Extension methods that find a point above a target's collider bounds center, raised by a
 * fraction of the bounds diagonal, and optionally map that point into canvas coordinates.
 */
using UnityEngine;

namespace Invector
{
    public static class LockOnHelper
    {
        public static Vector2 GetScreenPointOffBoundsCenter(this Transform target, Canvas canvas, Camera cam, float _heightOffset)
        {
            Bounds bounds = target.GetComponent<Collider>().bounds;
            Vector3 center = bounds.center;
            // The lift scales with object size: bounds of 2×2×1 have diagonal 3, so an offset of
            // 0.5 raises the point 1.5 units.
            float diagonal = Vector3.Distance(bounds.min, bounds.max);
            Vector3 point = center + new Vector3(0f, diagonal * _heightOffset, 0f);
            RectTransform rectTransform = canvas.transform as RectTransform;
            Vector2 viewportPoint = cam.WorldToViewportPoint(point);
            // Maps viewport 0..1 onto canvas coordinates centered at zero: viewport (0.75, 0.5) on
            // an 800×600 canvas gives (200, 0).
            return new Vector2((viewportPoint.x * rectTransform.sizeDelta.x) - (rectTransform.sizeDelta.x * 0.5f), (viewportPoint.y * rectTransform.sizeDelta.y) - (rectTransform.sizeDelta.y * 0.5f));
        }

        public static Vector3 GetPointOffBoundsCenter(this Transform target, float _heightOffset)
        {
            Bounds bounds = target.GetComponent<Collider>().bounds;
            Vector3 center = bounds.center;
            float diagonal = Vector3.Distance(bounds.min, bounds.max);
            return center + new Vector3(0f, diagonal * _heightOffset, 0f);
        }
    }
}
