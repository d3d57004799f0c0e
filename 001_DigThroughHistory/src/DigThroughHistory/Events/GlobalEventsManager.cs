/*
 * Static events let parts of the game react to each other without direct references: a dig site
 * being chosen, a state finishing, the workbench gaining focus and a new state being entered. Each
 * Invoke method raises its event only when it has subscribers, so raising one with none does
 * nothing. Handlers stay subscribed until they remove themselves, as GameStateManager does in
 * OnDestroy.
 */
using System;
using DigThroughHistory.Digging;
using DigThroughHistory.StateManagement;
using UnityEngine;

namespace DigThroughHistory.Events
{
    public static class GlobalEventsManager
    {
        public static class GlobalEvents
        {
            public static event EventHandler<DigSite> OnDigSiteChosen;
            public static event EventHandler OnFinishState;
            public static event EventHandler<Transform> OnFocusWorkbench;
            public static event EventHandler<BaseGameState> OnNewStateEntered;

            public static void InvokeOnDigSiteChosen(object sender, DigSite digSite)
            {
                OnDigSiteChosen?.Invoke(sender, digSite);
            }

            public static void InvokeOnFinishState(object sender)
            {
                OnFinishState?.Invoke(sender, EventArgs.Empty);
            }

            public static void InvokeOnFocusWorkbench(object sender, Transform transform)
            {
                OnFocusWorkbench?.Invoke(sender, transform);
            }

            public static void InvokeOnNewStateEntered(object sender, BaseGameState state)
            {
                OnNewStateEntered?.Invoke(sender, state);
            }
        }
    }
}
