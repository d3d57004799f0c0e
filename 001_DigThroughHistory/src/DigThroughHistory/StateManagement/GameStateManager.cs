/*
 * Listens to OnDigSiteChosen from Awake until OnDestroy. Each newly chosen site replaces the last
 * one, and the old site's GeodeFound handler is removed first, so only the newest site can change
 * the state. A found geode raises OnNewStateEntered with a new ShowWorkbenchState.
 */
using DigThroughHistory.Digging;
using DigThroughHistory.Events;
using UnityEngine;

namespace DigThroughHistory.StateManagement
{
    // Follows the chosen dig site and enters the workbench state when its geode is found.
    public class GameStateManager : MonoBehaviour
    {
        private DigSite _digSite;

        private void Awake()
        {
            GlobalEventsManager.GlobalEvents.OnDigSiteChosen += FollowDigSite;
        }

        private void OnDestroy()
        {
            GlobalEventsManager.GlobalEvents.OnDigSiteChosen -= FollowDigSite;
        }

        private void FollowDigSite(object sender, DigSite digSite)
        {
            // If the same site is chosen twice, its handler is removed and then added back, so
            // only one remains.
            if (_digSite != null)
            {
                _digSite.GeodeFound -= EnterWorkbenchState;
            }
            _digSite = digSite;
            _digSite.GeodeFound += EnterWorkbenchState;
        }

        private void EnterWorkbenchState(object sender, Geode geode)
        {
            GlobalEventsManager.GlobalEvents.InvokeOnNewStateEntered(this, new ShowWorkbenchState());
        }
    }
}
