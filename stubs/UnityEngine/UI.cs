// Stand-in for the Unity engine's UI, event system, scene management and advertisements
// namespaces: only what the game's scripts use of them.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        float current;

        public float minValue;
        public float maxValue = 1;

        /// <summary>
        /// Clamped to minValue..maxValue.
        /// </summary>
        public float value
        {
            get => current;
            set => current = System.Math.Clamp(value, minValue, System.Math.Max(minValue, maxValue));
        }
    }

    public class Button : MonoBehaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
}

namespace UnityEngine.Advertisements
{
}
