/*
 * Forwards a mouse-down on this object's collider to whatever Action another script has assigned,
 * and logs a message when none is set.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Interface
{
    public class GenericButton : MonoBehaviour
    {
        /// <summary>
        /// Assigning this replaces any earlier handler.
        /// </summary>
        public Action Callback;

        public void OnStart()
        {
        }

        public void OnMouseDown()
        {
            if (Callback != null)
            {
                Callback();
            }
            else
            {
                print("CALLBACK NOT SET");
            }
        }
    }
}
