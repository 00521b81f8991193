/*
 * Holds two Inspector positions for one button and snaps its transform to either one. Only x and y
 * are used; z is always set to 0.
 */
using UnityEngine;
using UnityEngine.UI;
namespace CytaLor
{
    public class PositiontBtn : MonoBehaviour
    {
        public Vector3 positionNormal;
        public Vector3 positionBattle;
        public RectTransform trans;
        public void SetPositionNormal()
        {
            trans.transform.localPosition = new Vector3(positionNormal.x, positionNormal.y, 0);
        }

        public void SetPositionBattle()
        {
            trans.transform.localPosition = new Vector3(positionBattle.x, positionBattle.y, 0);
        }
    }
}
