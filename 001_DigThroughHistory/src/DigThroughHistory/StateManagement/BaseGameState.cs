/*
 * Empty base for the states that OnNewStateEntered carries.
 */
namespace DigThroughHistory.StateManagement
{
    public abstract class BaseGameState
    {
    }
}
