/*
 * Clears an obstacle when the matching tool is tried, and counts it accessible only while it is
 * active and all its direct child obstacles are inactive. Initialise must run first, since
 * Accessible and GetBlockingObstacles read the child list it builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DigThroughHistory.Prefab;
using DG.Tweening;
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    [SerializeField] private Tool _tool;

    private bool _active = true;
    private List<Obstacle> _blockingObstacles;
    private Vector3 _originalPosition;
    private Tween _activeTween;
    public bool Accessible
    {
        get
        {
            return _blockingObstacles.TrueForAll(obstacle => !obstacle.Active) && Active;
        }
    }
    public bool Active
    {
        get { return _active; }
    }

    public void Initialise()
    {
        _originalPosition = transform.position;
        _blockingObstacles = GetComponentsInChildren<Obstacle>().ToList();
        // GetComponentsInChildren includes all descendants and this object, so keep direct
        // children only and drop self next.
        _blockingObstacles = _blockingObstacles.FindAll(obstacle => obstacle.transform.parent == transform);
        _blockingObstacles.Remove(this);
    }
    public bool TryTool(Tool chosenTool)
    {
        // A removed obstacle rejects every tool, so Remove runs at most once through here.
        if (!_active) return false;
        
        if (chosenTool == _tool)
        {
            Remove();
            return true;
        }

        return false;
    }

    internal void Remove()
    {
        // With a Slice, the object is left to Explode rather than deactivated.
        if (TryGetComponent(out Slice slice))
        {
            slice.Explode();
        }
        else
        {
            gameObject.SetActive(false);
        }
        _active = false;
    }
    public void CallAttention()
    {
        if (_activeTween != null) return;
        
        float time = UnityEngine.Random.Range(.5f, 1f);
        float distance = UnityEngine.Random.Range(.05f, .1f);
        
        _activeTween = transform.DOPunchPosition(Vector3.up * distance, time, 10, 1f)
            .OnComplete(ResetPosition);
    }

    public List<Obstacle> GetBlockingObstacles()
    {
        return _blockingObstacles.FindAll(obstacle => obstacle.Active);
    }

    private void ResetPosition()
    {
        transform.DOMove(_originalPosition, 2f);
        // Clearing the handle lets a new punch start during the return move.
        _activeTween = null;
    }
}
