/*
 * Mask that, while active, treats raycasts as valid only outside its own rectangle, so points
 * inside it are filtered out.
 */
using UnityEngine;

using UnityEngine.Rendering;
using UnityEngine.UI;

public class Hole : Mask
{
    public override bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        if (!isActiveAndEnabled)
        {
            return true;
        }
        return !RectTransformUtility.RectangleContainsScreenPoint(this.rectTransform, sp, eventCamera);
    }

}
