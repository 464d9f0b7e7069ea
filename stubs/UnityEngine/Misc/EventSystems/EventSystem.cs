// Engine stand-in: Unity's EventSystem; src imports UnityEngine.EventSystems, and nothing here routes UI events.
namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }
}
