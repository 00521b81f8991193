/*
 * A component whose only method, Start, returns at once when running inside the Unity editor.
 */
using UnityEngine;
using Lean;
using UnityEngine.Events;


namespace CytaLor
{
    public class NotificationManager : MonoBehaviour
    {


        private void Start()
        {
            if (Application.isEditor)
            {
                return;
            }
        }


    }
}
