/*
 * Base for the test classes. Each test starts from a cleared Engine, and its helpers build
 * inactive roots, add components with private fields set by name, wire clicks and advance time.
 */
using System;
using System.Reflection;
using DigThroughHistory.Events;
using DigThroughHistory.Input;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

// The engine stand-in and the game's events are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene : IDisposable
{
    protected Scene()
    {
        Engine.Clear();
    }

    /// <summary>
    /// xUnit calls this after each test. Nulling every static non-public field of GlobalEvents
    /// drops the handlers that test added.
    /// </summary>
    public void Dispose()
    {
        foreach (FieldInfo handlers in typeof(GlobalEventsManager.GlobalEvents).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
        {
            handlers.SetValue(null, null);
        }
    }

    /// <summary>A root is made inactive, to be activated once its fields are set.</summary>
    protected static GameObject Make(string name, Transform parent = null)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        gameObject.SetActive(parent != null);
        return gameObject;
    }

    /// <summary>
    /// fields holds name and value pairs in turn; an odd count throws at fields[i + 1].
    /// </summary>
    protected static T Add<T>(GameObject gameObject, params object[] fields) where T : Component
    {
        T component = gameObject.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            Engine.Set(component, (string)fields[i], fields[i + 1]);
        }
        return component;
    }

    /// <summary>
    /// An existing MouseHandler is reused, so a second Wire on the same object replaces its click
    /// event.
    /// </summary>
    protected static void Wire(GameObject target, UnityAction action)
    {
        var onClick = new UnityEvent();
        onClick.AddListener(action);
        Engine.Set(target.GetComponent<MouseHandler>() ?? target.AddComponent<MouseHandler>(), "_onClick", onClick);
    }

    /// <summary>
    /// Time advances in quarter seconds and rounds up: Run(0.3f) takes two steps, and Run(0) takes
    /// none.
    /// </summary>
    protected static void Run(float seconds)
    {
        for (float time = 0; time < seconds; time += 0.25f)
        {
            Engine.Step(0.25f);
        }
    }
}
