// Stand-in for the Path Creator asset's example PathFollower: a component whose enabled flag the scripts switch.
namespace PathCreation.Examples
{
    public class PathFollower : UnityEngine.MonoBehaviour { }
}
