// Stand-in for the Unity engine's uGUI and event system (UnityEngine.UI, UnityEngine.EventSystems):
// the game draws with NGUI and only names these namespaces.
namespace UnityEngine.UI
{
    public class Text : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
}
