// Stand-in for the Path Creator asset's example PathFollower: a component whose enabled flag the scripts switch.
namespace PathCreation
{
    public class PathCreator : UnityEngine.MonoBehaviour { }
}

namespace PathCreation.Examples
{
    public class PathFollower : UnityEngine.MonoBehaviour
    {
        public PathCreator pathCreator;
        public float speed = 5;
    }
}
