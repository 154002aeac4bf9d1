// Stand-in for UnityEngine.CanvasRenderer and CanvasGroup: the components that draw a UI element
// and group one; nothing is drawn.
namespace UnityEngine
{
    public class CanvasRenderer : Component
    {
    }

    public class CanvasGroup : Behaviour
    {
    }
}
