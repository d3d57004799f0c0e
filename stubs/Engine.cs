// The host's part of the Unity stand-in: what the engine does around the scripts. It steps
// frames, delivers clicks as the EventSystem does, and sets serialized fields as a scene load does.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static int _frame;

        /// <summary>One frame: Start and Update of the live behaviours, then due coroutines, then tweens.</summary>
        public static void Step(float deltaTime)
        {
            _frame++;
            Time.deltaTime = deltaTime;
            foreach (Behaviour behaviour in behaviours.ToList())
            {
                if (behaviour.live && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
                if (behaviour.live)
                {
                    behaviour.Call("Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutines.Contains(coroutine) && coroutine.frame != _frame && (coroutine.wait -= deltaTime) <= 0)
                {
                    Advance(coroutine);
                }
            }
            foreach (Tween tween in Tween.running.ToList())
            {
                tween.Step(deltaTime);
            }
        }

        /// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its seconds.</summary>
        internal static void Advance(Coroutine coroutine)
        {
            coroutine.frame = _frame;
            IEnumerator routine = coroutine.routine;
            if (routine.MoveNext())
            {
                coroutine.wait = (routine.Current as WaitForSeconds)?.seconds ?? 0;
            }
            else
            {
                coroutines.Remove(coroutine);
            }
        }

        public static void Click(GameObject target, Vector2 screenPosition)
        {
            Mouse.current.position.value = screenPosition;
            foreach (IPointerClickHandler handler in target.components.OfType<IPointerClickHandler>().ToList())
            {
                handler.OnPointerClick(new PointerEventData());
            }
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>A new, empty scene.</summary>
        public static void Clear()
        {
            behaviours.Clear();
            coroutines.Clear();
            Tween.running.Clear();
        }
    }
}
