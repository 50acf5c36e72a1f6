// Stand-in for UnityEngine.RectTransform: the Transform of a UI object, with the size of its
// rectangle. Adding one to a GameObject takes the place of its plain Transform, as in Unity.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Vector2 sizeDelta;

        /// <summary>Sets the width or height (with anchors together, the size is the sizeDelta).</summary>
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
        }
    }
}
