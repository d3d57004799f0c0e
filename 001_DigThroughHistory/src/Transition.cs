/*
 * Plays a video into a render texture as a transition and hides the listed objects while it runs.
 * StartTransition(true) starts playback and shows this object. Update then counts down the clip
 * length, shows the objects again, resets, detaches the texture and hides this object.
 * StartTransition(false) only stops the countdown.
 */
using UnityEngine;
using UnityEngine.Video;

public class Transition : MonoBehaviour
{
    [SerializeField]
    private VideoPlayer _videoPlayer;
    [SerializeField]
    private Canvas _canvas;
    [SerializeField]
    private GameObject[] _activate;
    [SerializeField]
    private RenderTexture _renderTexture;

    private float _destroyTimer;
    private bool _timer;

    private void Awake()
    {
        ResetTransition();
        // The listed objects start hidden and are shown again only when a countdown finishes.
        ActivateObjects(false);
    }

    private void Start()
    {
    }

    private void Update()
    {
        if (_destroyTimer >= 0 && _timer)
        {
            _destroyTimer -= Time.deltaTime;

            if (_destroyTimer <= 0)
            {
                ActivateObjects(true);
                ResetTransition();

                _videoPlayer.targetTexture = null;

                gameObject.SetActive(false);
            }
        }
    }

    private void ResetTransition()
    {
        // The countdown length is the clip's duration in seconds, converted from double.
        _destroyTimer = (float)_videoPlayer.clip.length;
        _timer = false;

        _renderTexture.Release();
    }

    private void ActivateObjects(bool active)
    {
        foreach (GameObject objectToActivate in _activate)
        {
            objectToActivate.SetActive(active);
        }
    }

    public void StartTransition(bool active = true)
    {
        _timer = active;

        if (!active)
        {
            return;
        }

        _videoPlayer.Prepare();
        _renderTexture.Create();
        _videoPlayer.targetTexture = _renderTexture;
        _videoPlayer.Play();
        ActivateObjects(false);
        gameObject.SetActive(true);
    }
}
