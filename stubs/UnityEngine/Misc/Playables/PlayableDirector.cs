// Engine stand-in: Unity's PlayableDirector; src imports UnityEngine.Playables, and no timeline plays here.
namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour
    {
    }
}
