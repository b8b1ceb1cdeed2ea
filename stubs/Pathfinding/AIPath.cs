// Stand-in for the A* Pathfinding Project's AIPath: a component whose enabled flag the scripts switch.
namespace Pathfinding
{
    public class AIPath : UnityEngine.MonoBehaviour { }
}
