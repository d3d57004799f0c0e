/*
 * Plays DOTween shake and punch effects on this object's transform when Activate is called, and
 * each effect has its own inspector flag. Each effect stores its running tween and is refused
 * while that field is set. Its completion callback eases the transform back to the pose captured
 * in Awake and clears the field. Position shake and position punch share one tween field, so when
 * both are enabled the shake starts and the punch is skipped.
 */
using DG.Tweening;
using UnityEngine;

public class FeedbackHandler : MonoBehaviour
{
    [Header("Rotation Shake")]
    [SerializeField]
    private bool _rotationShake;
    [SerializeField]
    private Vector3 _rotationStrength = Vector3.one;
    [SerializeField]
    private float _rotationDuration = 1;
    [SerializeField]
    private int _rotationVibrato = 5;
    [SerializeField]
    private float _rotationRandomness = 45;

    [Header("Position Shake")]
    [SerializeField]
    private bool _positionShake;

    [SerializeField]
    private float _positionStrength = 1f;
    [SerializeField]
    private float _positionDuration = 1f;

    [Header("Position Punch")]
    [SerializeField]
    private bool _positionPunch;
    [SerializeField]
    private Vector3 _positionPunchVector = Vector3.up;
    [SerializeField]
    private float _positionPunchStrength = 0.1f;
    [SerializeField]
    private float _positionPunchDuration = 1f;


    /// <summary>
    /// The world-space pose is taken once in Awake, and the reset tweens return the transform to
    /// it.
    /// </summary>
    private Quaternion _originalRotation;
    private Vector3 _originalPosition;

    private Tween _activeRotationTween;
    private Tween _activePositionTween;

    void Awake()
    {
        _originalRotation = transform.rotation;
        _originalPosition = transform.position;
    }

    public void Activate()
    {
        RotationShake();
        PositionShake();
        PositionPunch();
    }

    private void RotationShake()
    {
        if (!_rotationShake)
        {
            return;
        }
        if (_activeRotationTween != null)
        {
            // Repeat activations are ignored until the running shake completes and ResetRotation
            // clears the field.
            return;
        }
        _activeRotationTween = transform
                                .DOShakeRotation(_rotationDuration,
                                _rotationStrength,
                                _rotationVibrato,
                                _rotationRandomness)
                                .OnComplete(ResetRotation);
    }

    private void PositionShake()
    {
        if (!_positionShake)
        {
            return;
        }
        if (_activePositionTween != null)
        {
            return;
        }
        _activePositionTween = transform
                                .DOShakePosition(_positionDuration, _positionStrength)
                                .OnComplete(ResetPosition);
    }

    private void PositionPunch()
    {
        if (!_positionPunch)
        {
            return;
        }
        if (_activePositionTween != null)
        {
            return;
        }
        _activePositionTween = transform
                                .DOPunchPosition(_positionPunchVector * _positionPunchStrength,
                                _positionPunchDuration, 5)
                                .OnComplete(ResetPosition);
    }

    void ResetRotation()
    {
        // The return tween lasts 5 seconds and is not stored, so a new effect can start while the
        // transform is still easing back.
        transform.DORotateQuaternion(_originalRotation, 5);
        _activeRotationTween = null;
    }

    void ResetPosition()
    {
        transform.DOMove(_originalPosition, 5);
        _activePositionTween = null;
    }
}
