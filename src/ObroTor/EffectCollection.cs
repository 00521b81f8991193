/*
 * Holds effects, turning each added effect's duration into its full span with delays and loop
 * count, skipping those with countLoop -1, and releasing pooled objects on removal.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ObroTor
{
	public class EffectCollection : List<EffectData>
	{
		public void AddEffect(EffectData effectData)
		{
			if (effectData.loop == TWEEN_LOOP.NONE) {
				this.Add (effectData);
				
				effectData.duration += effectData.startDelay + effectData.endDelay;
				return;
			}
			
			if (effectData.countLoop == -1) {
				return;
			}
			
			// E.g. duration 0.5, countLoop 3, delays 0.2 and 0.1 give 1.8.
			effectData.duration = effectData.countLoop * effectData.duration + effectData.startDelay + effectData.endDelay;
			this.Add (effectData);
		}

		public void RemoveEffect(int index) {
			if (this [index] != null && this [index].obj != null) {
				ObjectPoolManager.Inst.RemoveEffect (this [index].obj);
			}
			
			RemoveAt (index);
		}
	}
}
