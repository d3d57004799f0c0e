/*
 * The state that is announced when a geode is found at the followed dig site.
 */
namespace DigThroughHistory.StateManagement
{
    public class ShowWorkbenchState : BaseGameState
    {
    }
}
