// Stand-ins for Unity components that only keep their state here (Unity engine, not available
// here): nothing is drawn, heard or simulated by them.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }
}
