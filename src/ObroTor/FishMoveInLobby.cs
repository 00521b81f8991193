/*
 * Loops an object along a path of local positions. Each step snaps to one waypoint, then linearly
 * tweens to the next over that step's duration. The tween's completion callback starts the
 * following step.
 */
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween;
using System.Collections.Generic;

namespace ObroTor
{
    public class FishMoveInLobby : MonoBehaviour
    {
        public List<Vector3> listPosition;
        public List<float> listDuration;

        private int index;

        void Awake()
        {
            index = -1;
            PlayMove();
        }

        void PlayMove()
        {
            index++;
            // After the last duration, the path wraps back to the first waypoint.
            if (index == listDuration.Count)
            {
                index = 0;
            }
            this.transform.localPosition = listPosition[index];
            // Reading index + 1 requires one more position than durations; for example, 3
            // durations need 4 positions.
            HOTween.To(this.transform, listDuration[index], new TweenParms().Prop("localPosition", listPosition[index + 1]).Ease(EaseType.Linear).OnStepComplete(PlayMove));
        }
    }
}
