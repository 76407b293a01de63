// Stands in for the Unity engine's UnityEngine.UI, UnityEngine.Events and UnityEngine.Assertions:
// plain components holding what the scripts and the example read and set.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }

        public Color color { get; set; }
    }

    public class Button : MonoBehaviour
    {
    }

    public class InputField : MonoBehaviour
    {
        public string text { get; set; }

        public UnityEvent<string> onEndEdit { get; } = new UnityEvent<string>();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (var listener in listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
