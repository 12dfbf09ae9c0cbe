using System;
using System.Collections;
using UnityEngine;

namespace TorriRo.Extensions
{
    /// <summary>
    /// Extension methods to monobehaviours
    /// </summary>
    public static class MonoBehaviourExtensions
    {
        /// <summary>
        /// Removes all game object children immediate.
        /// </summary>
        /// <param name="behaviour">Behaviour.</param>
        public static void RemoveAllChildrenImmediate(this MonoBehaviour behaviour)
        {

            // The count is read once because each destroy shrinks the child list at once.
            int kids = behaviour.gameObject.transform.childCount;

            int i;
            for (i = 0 ; i < kids; ++i)
            {
                // Always index 0, since after DestroyImmediate the next child moves up into that
                // slot.
                UnityEngine.GameObject.DestroyImmediate(behaviour.gameObject.transform.GetChild(0).gameObject);
            }
            
        }
        
        /// <summary>
        /// Removes all the children.
        /// </summary>
        /// <param name="behaviour">Behaviour.</param>
        public static void RemoveAllChildren(this MonoBehaviour behaviour)
        {
            
            int kids = behaviour.gameObject.transform.childCount;

            int i;
            for (i = 0 ; i < kids; ++i)
            {
                // Destroy is deferred to the end of the frame, so children keep their indices and
                // i visits each one.
                UnityEngine.GameObject.Destroy(behaviour.gameObject.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Runs an action after a delay
        /// </summary>
        /// <param name="behaviour">Behaviour.</param>
        /// <param name="delay">Delay before action</param>
        /// <param name="a">Action you want to run</param>
        public static void DelayedAction(this MonoBehaviour behaviour, float delay, Action a)
        {
            // A null action is ignored and no coroutine is started.
            if (a == null)
            {
                return;
            }

            // A zero delay runs the action synchronously inside this call. Any other delay waits
            // in a coroutine.
            if (delay == 0.0f)
            {
                a();
            }
            else
            {
                // The coroutine belongs to behaviour, so deactivating or destroying its GameObject
                // cancels the pending action.
                behaviour.StartCoroutine(RunAction (a, delay));    
            }
        }


        /// <summary>
        /// Runs the action.
        /// </summary>
        /// <returns>The action.</returns>
        /// <param name="a">Action to run.</param>
        /// <param name="delay">Delay.</param>
        static IEnumerator RunAction(Action a, float delay)
        {
            yield return new WaitForSeconds (delay);
            a();
        }

    }
}
