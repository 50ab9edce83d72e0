// Stand-in for the Google VR SDK's controller state, named by IControllerProvider; nothing reads it.
namespace Gvr.Internal
{
    internal class ControllerState
    {
    }
}
