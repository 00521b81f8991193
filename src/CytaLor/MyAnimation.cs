/*
 * Plays a looping flipbook by swapping image.sprite every timePerTexture seconds. It can also move
 * the image to pos[index] and resize it to the sprite's native size. When delayTime is positive,
 * the image is hidden for that long after each full cycle.
 */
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

		private void Update()
		{
			countTime += Time.deltaTime;
			if (isDelay)
			{
				if (countTime > delayTime)
				{
					isDelay = false;
					image.enabled = true;
					countTime = 0f;
				}
			}
			else
			{
				if (countTime >= timePerTexture)
				{
					countTime = 0f;
					currentIndexTexture++;
					// After the last sprite the index wraps to 0. For example, with 4 sprites and
					// 0.1 s per frame, the wrap comes after about 0.4 s, and then the pause starts
					// if delayTime > 0.
					if (currentIndexTexture == texture.Length)
					{
						currentIndexTexture = 0;
						if (delayTime > 0f)
						{
							isDelay = true;
						}
					}
					image.sprite = texture[currentIndexTexture];
					if (isChangePosition)
					{
						image.transform.localPosition = pos[currentIndexTexture];
					}
					// Native-size resizing happens when isChangeSize is false.
					if (!isChangeSize)
					{
						image.SetNativeSize();
					}
					if (isDelay)
					{
						image.enabled = false;
					}
				}
			}
		}
	}
}
