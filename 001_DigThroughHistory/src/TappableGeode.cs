/*
 * Turns taps on a UI image into a cracking sequence. Each tap shakes the image and spawns
 * particles at the mouse, and every few taps the next cracked sprite is taken from a queue. When
 * the queue runs out, a 3-second coroutine raises the global finish event and refills the queue.
 * The shake itself runs in Update from a flag that Tap sets.
 */
using System.Collections;
using System.Collections.Generic;
using DigThroughHistory.Events;
using DigThroughHistory.Input;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

[RequireComponent(typeof(MouseHandler))]
[RequireComponent(typeof(Image))]
public class TappableGeode : MonoBehaviour
{
    [SerializeField]
    private int _tapsNeeded;
    [SerializeField]
    private Sprite[] _geodeCrackedSprites;
    [Header("Particle System")]
    [SerializeField]
    private ParticleSystem _particleSystem;

    [Header("Shake parameters")]
    [SerializeField]
    private float _shakeDuration = 0.1f;
    [SerializeField]
    private int _shakeAmount = 30;

    private Image _geodeImage;
    private Queue<Sprite> _spriteQueue;
    private int _taps;

    private Vector3 _initialPos;
    private bool _shake;
    private float _shakeTimer;

    private void Awake()
    {
        _geodeImage = GetComponent<Image>();
        _spriteQueue = new Queue<Sprite>();

        PopulateSpriteQueue(_geodeCrackedSprites);

        // The first sprite is shown at once, so a set of N sprites gives N - 1 changes driven by
        // taps.
        _geodeImage.sprite = _spriteQueue.Dequeue();

        _initialPos = transform.localPosition;
        _shakeTimer = _shakeDuration;
    }

    void Update()
    {
        if (_shake)
        {
            if (_shakeTimer >= 0)
            {
                // The image jitters within a sphere of radius _shakeAmount around the starting
                // local position, and keeps its current z.
                Vector3 newPos = Random.insideUnitSphere * _shakeAmount + _initialPos;
                newPos.z = transform.localPosition.z;

                transform.localPosition = newPos;
                _shakeTimer -= Time.deltaTime;
            }
            else
            {
                _shake = false;
                transform.localPosition = _initialPos;
                _shakeTimer = _shakeDuration;
            }
        }
    }

    private void PopulateSpriteQueue(Sprite[] geodeSprites)
    {
        for (int i = 0; i < geodeSprites.Length; i++)
        {
            _spriteQueue.Enqueue(geodeSprites[i]);
        }
    }

    private void ResetSpriteQueue()
    {
        _spriteQueue.Clear();

        PopulateSpriteQueue(_geodeCrackedSprites);

        _geodeImage.sprite = _spriteQueue.Dequeue();
    }

    public void Tap()
    {
        // An empty queue means the finish coroutine is pending, so taps are ignored until it
        // refills the queue.
        if (_spriteQueue.Count == 0)
        {
            return;
        }

        _taps++;

        Shake();
        Particle();

        // Integer division sets the taps per sprite. With 12 needed over 4 sprites it is 3, so the
        // three changes after the first sprite take 9 taps. If fewer taps than sprites are needed,
        // it is 0 and every tap advances.
        if (_taps >= _tapsNeeded / _geodeCrackedSprites.Length)
        {
            _geodeImage.sprite = _spriteQueue.Dequeue();
            _taps = 0;
        }

        if (_spriteQueue.Count == 0)
        {
            StartCoroutine(DelayedFinishCoroutine());
        }
    }

    private void Particle()
    {
        Vector3 mousePosition = Mouse.current.position.ReadValue();
        // z is the distance in front of the camera at which the particles spawn.
        mousePosition.z = 0.5f;

        var position = Camera.main.ScreenToWorldPoint(mousePosition);

        Instantiate(_particleSystem, position, Quaternion.identity);
    }

    private void Shake()
    {
        _shake = true;
    }

    IEnumerator DelayedFinishCoroutine()
    {
        yield return new WaitForSeconds(3);

        GlobalEventsManager.GlobalEvents.InvokeOnFinishState(this);
        ResetSpriteQueue();
    }
}
