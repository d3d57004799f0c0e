using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace DigThroughHistory.Helpers
{
    /// <summary>
    /// Simple timer that counts down from a designated time and fires events whenever the timer expires.
    /// 
    /// When activity is registered, the timer will stop and restart immediately (default), restart the run when expired, stop or disable itself.
    /// </summary>
    public class AFKTimer : MonoBehaviour
    {
        //--Enum(s)
        private enum TimerCancelMode
        {
            Looped, //Restarts runtime when expired
            Restart, //Restarts runtime
            Stop, //Stops timer
            Disable //Stops and disables script
        }

        //--SerializedField(s)
        [Header("Timer Options")]
        [Tooltip("Behaviour of the timer when activity is registered.\n\n" +
            "• Looped = Timer restarts itself when expired.\n" +
            "• Restart = Resets and starts the timer again.\n" +
            "• Stop = Stops the timer.\n" +
            "• Disable = Stops the timer and disables the timer script.")]
        [SerializeField] private TimerCancelMode _cancelMode;
        [Tooltip("The duration in seconds before the timer expires after starting.")]
        [SerializeField] private float _inactivityInterval;

        [Header("Events")]
        [SerializeField] private UnityEvent<AFKTimer> _onTimerStarted = new UnityEvent<AFKTimer>();
        [SerializeField] private UnityEvent<AFKTimer> _onTimerExpired = new UnityEvent<AFKTimer>();

        //--Private variable(s)
        private Coroutine _timerCoroutine = null;

        //--Method(s)
        /// <summary>
        /// Activates or deactivates the timer. Useful for slideshow-like contexts where multiple instances of the timer exist.
        /// </summary>
        /// <param name="active">Activates the timer by setting it to enabled, resetting its timer and starting it again</param>
        public void ActivateTimer(bool active)
        {
            // Setting enabled first means a deactivated timer also stops reacting to Update-style
            // callbacks; the running coroutine is stopped explicitly below because disabling alone
            // does not stop it.
            enabled = active;

            if (active)
            {
                RestartTimer();
            }
            else
            {
                StopTimer(false);
            }
        }

        /// <summary>
        /// Resets the timer, depending on the cancel mode.
        /// Useful to whomever needs to use this as a watchdog.
        /// </summary>
        public void RegisterActivity()
        {
            switch (_cancelMode)
            {
                // Looped and Restart both restart on activity; they differ only in whether expiry
                // restarts the run.
                case TimerCancelMode.Looped:
                    RestartTimer();
                    break;
                case TimerCancelMode.Restart:
                    RestartTimer();
                    break;
                case TimerCancelMode.Stop:
                    StopTimer(false);
                    break;
                case TimerCancelMode.Disable:
                    StopTimer(true);
                    break;
            }
        }

        /// <summary>
        /// Stopping when nothing runs is harmless; the handle check skips StopCoroutine.
        /// </summary>
        private void StopTimer(bool disableScript)
        {
            if (_timerCoroutine != null)
            {
                StopCoroutine(_timerCoroutine);
                _timerCoroutine = null;
            }

            if (disableScript)
            {
                enabled = false;
            }
        }

        /// <summary>
        /// Any running countdown is stopped before a new one starts, so at most one coroutine and
        /// one expiry per restart exist.
        /// </summary>
        private void RestartTimer()
        {
            if (_timerCoroutine != null)
            {
                StopCoroutine(_timerCoroutine);
                _timerCoroutine = null;
            }

            _timerCoroutine = StartCoroutine(TimerCo());
        }

        /// <summary>
        /// Started fires on every run, including each automatic loop, so listeners see one Started
        /// before every Expired.
        /// </summary>
        private IEnumerator TimerCo()
        {
            _onTimerStarted?.Invoke(this);

            // The wait uses scaled time, so a time scale of zero pauses the countdown; an interval
            // of zero or less still waits about one frame.
            yield return new WaitForSeconds(_inactivityInterval);

            _onTimerExpired?.Invoke(this);

            // Only Looped restarts itself on expiry; the other modes leave the timer idle until
            // RestartTimer or ActivateTimer runs again.
            if(_cancelMode == TimerCancelMode.Looped)
            {
                // The new handle replaces the finished one, so a later StopTimer or RestartTimer
                // cancels the loop.
                _timerCoroutine = StartCoroutine(TimerCo());
            }
        }
    }
}
