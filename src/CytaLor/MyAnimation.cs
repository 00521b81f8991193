using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
	public class MyAnimation : MonoBehaviour
	{
		public Sprite[] texture;

		public float timePerTexture;

		public Image image;

		public Vector3[] pos;

		public bool isChangeSize;

		public bool isChangePosition;

		public float delayTime;

		private bool isDelay;

		private float countTime;

		private int currentIndexTexture;

		private void Start()
		{
		}

		/// <summary>
		/// Cycles through texture every timePerTexture seconds. After the last sprite it wraps to
		/// 0, and if delayTime &gt; 0 it hides the image until delayTime has passed.
		/// </summary>
		private void Update()
		{
			countTime += Time.deltaTime;
			bool flag = isDelay;
			if (flag)
			{
				bool flag2 = countTime > delayTime;
				if (flag2)
				{
					isDelay = false;
					image.enabled = true;
					countTime = 0f;
				}
			}
			else
			{
				bool flag3 = countTime >= timePerTexture;
				if (flag3)
				{
					// Reset to 0 rather than reduced by timePerTexture, so any time left over in
					// the frame is dropped.
					countTime = 0f;
					currentIndexTexture++;
					// An empty texture array throws here on the first step, because the index
					// becomes 1 and never equals Length.
					bool flag4 = currentIndexTexture == texture.Length;
					if (flag4)
					{
						currentIndexTexture = 0;
						bool flag5 = delayTime > 0f;
						if (flag5)
						{
							isDelay = true;
						}
					}
					image.sprite = texture[currentIndexTexture];
					bool flag6 = isChangePosition;
					if (flag6)
					{
						// pos needs as many entries as texture.
						image.transform.localPosition = pos[currentIndexTexture];
					}
					// Native size is applied when isChangeSize is false.
					bool flag7 = !isChangeSize;
					if (flag7)
					{
						image.SetNativeSize();
					}
					bool flag8 = isDelay;
					if (flag8)
					{
						image.enabled = false;
					}
				}
			}
		}
	}
}
