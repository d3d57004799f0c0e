/*
 * Raises the global dig-site-chosen event with its dig site when clicked, until that site reports
 * a geode; then it stops responding and disables its collider.
 */
using DigThroughHistory.Events;
using static DigThroughHistory.Events.GlobalEventsManager;
using DigThroughHistory.Input;
using UnityEngine;

namespace DigThroughHistory.Digging {
  [RequireComponent(typeof(MouseHandler))]
  public class DigSiteMarker : MonoBehaviour {
    [SerializeField]
    private DigSite _digSite;

    private bool _enabled = true;

    private Collider _collider;

    private void Awake() {
      _collider = GetComponentInChildren<Collider>();
      // Requires _digSite assigned in the inspector, or Awake throws.
      _digSite.GeodeFound += Disable;
    }

    public void OnClick() {
      if (_enabled) {
        GlobalEvents.InvokeOnDigSiteChosen(this, _digSite);
      }
    }

    private void Disable(object sender, Geode geode) {
      _enabled = false;
      _collider.enabled = false;
      // Unsubscribing means Disable runs at most once per subscription.
      _digSite.GeodeFound -= Disable;
    }
  }
}
