/*
 * Listens for global state changes while it exists. On entering a ShowWorkbenchState, it raises
 * the global focus-workbench event with its own transform.
 */
using DigThroughHistory.Events;
using DigThroughHistory.StateManagement;
using UnityEngine;
public class Workbench : MonoBehaviour
{
    private void Awake()
    {
        GlobalEventsManager.GlobalEvents.OnNewStateEntered += OnNewStateEntered;
    }

    private void OnDestroy()
    {
        GlobalEventsManager.GlobalEvents.OnNewStateEntered -= OnNewStateEntered;
    }

    private void OnNewStateEntered(object sender, BaseGameState state) => CheckIfWorkbenchNeedsFocus(state);

    private void Update()
    {

    }

    private void CheckIfWorkbenchNeedsFocus(BaseGameState state)
    {
        // This is an exact type match, so states derived from ShowWorkbenchState do not trigger
        // focus.
        if (state.GetType() == typeof(ShowWorkbenchState))
        {
            GlobalEventsManager.GlobalEvents.InvokeOnFocusWorkbench(this, transform);
        }
    }
}
