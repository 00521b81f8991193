/*
 * Measures the UI canvas under the "CameraUI" object and exposes its size and its scale against a
 * 1280x720 reference through a static instance. The values are filled once by a short-delayed
 * coroutine and can also be refilled synchronously by InitConstant.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ObroTor
{
    public class Constant : MonoBehaviour
    {
        public static Constant instance;
        [HideInInspector]
        public float camWidth;
        [HideInInspector]
        public float camHeight;
        [HideInInspector]
        public float canvasWidth;
        [HideInInspector]
        public float canvasHeight;
        [HideInInspector]
        public float scaleX;
        [HideInInspector]
        public float scaleY;
        Canvas canvas;
        bool isOperation;

        /// <summary>
        /// Registers the static instance immediately, but the size fields stay 0 until Init runs. A
        /// later Awake on another object overwrites instance.
        /// </summary>
        void Awake()
        {
            instance = this;
            isOperation = false;
            StartCoroutine(Init());
        }
        IEnumerator Init()
        {
            // Waits 0.1 seconds before measuring the canvas. Callers that need values sooner must
            // call InitConstant instead.
            yield return new WaitForSeconds(0.1f);
            canvas = GameObject.Find("CameraUI").GetComponentInChildren<Canvas>();
            // camWidth and camHeight multiply the canvas rect by its lossyScale, giving
            // world-space size. canvasWidth and canvasHeight are in canvas units.
            camWidth = canvas.GetComponent<RectTransform>().rect.width * canvas.GetComponent<RectTransform>().lossyScale.x;
            camHeight = canvas.GetComponent<RectTransform>().rect.height * canvas.GetComponent<RectTransform>().lossyScale.y;
            canvasWidth = canvas.GetComponent<RectTransform>().rect.width;
            canvasHeight = canvas.GetComponent<RectTransform>().rect.height;
            // For example, a 1920x1080 canvas gives scaleX 1.5 and scaleY 1.5. A 1280x720 canvas
            // gives 1 and 1.
            scaleX = canvas.GetComponent<RectTransform>().rect.width / 1280f;
            scaleY = canvas.GetComponent<RectTransform>().rect.height / 720f;
            isOperation = true;
        }

        /// <summary>
        /// Performs the same measurement as Init with no delay. It throws if no object named
        /// "CameraUI" exists or if that object has no child Canvas.
        /// </summary>
        public void InitConstant()
        {
            canvas = GameObject.Find("CameraUI").GetComponentInChildren<Canvas>();
            camWidth = canvas.GetComponent<RectTransform>().rect.width * canvas.GetComponent<RectTransform>().lossyScale.x;
            camHeight = canvas.GetComponent<RectTransform>().rect.height * canvas.GetComponent<RectTransform>().lossyScale.y;
            canvasWidth = canvas.GetComponent<RectTransform>().rect.width;
            canvasHeight = canvas.GetComponent<RectTransform>().rect.height;
            scaleX = canvas.GetComponent<RectTransform>().rect.width / 1280f;
            scaleY = canvas.GetComponent<RectTransform>().rect.height / 720f;
            isOperation = true;
        }
    }
}
