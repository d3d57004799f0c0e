/*
 * Describes a geode: its kind, scale factor, linked minigame and animation events. Accessibility
 * and blocking obstacles are read from the Obstacle on its parent. Initialise must run before
 * Accessible or GetBlockingObstacles, because both go through the parent reference it sets.
 */
using System.Collections.Generic;
using DigThroughHistory.MiniGames.Utils;
using UnityEngine;
using UnityEngine.Events;

public class Geode : MonoBehaviour
{
    [SerializeField]
    private Types _type = Types.SunSceptre;
    public bool Accessible => _parentObstacle.Accessible;

    public enum Types
    {
        Skull,
        SunSceptre,
        Vase
    }

    [SerializeField]
    private float _scaleFactor = 5.0f;
    [SerializeField]
    private bool _notARealGeode;

    [Header("Minigame Options")]
    [SerializeField]
    private LinkedMinigame _linkedMinigame;

    [Header("Events")]
    public UnityEvent AnimationStarted = new();
    public UnityEvent AnimationEnded = new();

    public LinkedMinigame LinkedMinigame
    {
        get { return _linkedMinigame; }
    }

    public float ScaleFactor
    {
        get { return _scaleFactor; }
    }

    public bool NotARealGeode => _notARealGeode;
    public Types Type => _type;
    
    private Obstacle _parentObstacle;

    internal void Initialise()
    {
        // The parent Obstacle is required. If it is missing, the error is logged and the reference
        // is left null.
        if (!transform.parent.TryGetComponent<Obstacle>(out _parentObstacle))
        {
            Debug.LogError("The geode isn't a child of a valid obstacle.", this);
        }
    }

    public List<Obstacle> GetBlockingObstacles()
    {
        return _parentObstacle.GetBlockingObstacles();
    }
}
