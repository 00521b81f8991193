/*
 * Holds the screen metrics that other code reads through static fields. Init fills the canvas
 * size, its world-space size and its scale against Config's target resolution from the canvas
 * RectTransform, once after each Awake.
 */
using UnityEngine;
using CytaLor;

namespace CytaLor
{
    public class Constant : MonoBehaviour
    {
        public Camera cam;
        public Canvas canvas;
        public static Vector2 rootCamera;
        public static float camWidth;
        public static float camHeight;
        public static float canvasWidth;
        public static float canvasHeight;
        public static float scaleX;
        public static float scaleY;
        public static Constant instance;
        /// <summary>
        /// Guards Init so the metrics are computed only once; Awake resets it.
        /// </summary>
        bool isOperation;
        private void Awake()
        {
            instance = this;
            isOperation = false;
        }

        public void Init()
        {
            if (canvas != null && !isOperation)
            {
                // Rect size times lossyScale gives the canvas size in world units, unlike
                // canvasWidth and canvasHeight, which stay in canvas units.
                camWidth = canvas.GetComponent<RectTransform>().rect.width * canvas.GetComponent<RectTransform>().lossyScale.x;
                camHeight = canvas.GetComponent<RectTransform>().rect.height * canvas.GetComponent<RectTransform>().lossyScale.y;
                canvasWidth = canvas.GetComponent<RectTransform>().rect.width;
                canvasHeight = canvas.GetComponent<RectTransform>().rect.height;
                rootCamera = new Vector2(0, 0);
                // Ratio of the actual canvas size to Config's target size; a canvas twice the
                // target width gives a scaleX of 2.
                scaleX = canvas.GetComponent<RectTransform>().rect.width / Config.TARGET_WIDTH;
                scaleY = canvas.GetComponent<RectTransform>().rect.height / Config.TARGET_HEIGHT;
                isOperation = true;
            }
        }
    }
}
