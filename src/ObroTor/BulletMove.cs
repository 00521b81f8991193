	/*
	 * Moves a bullet each frame in local space by its velocity times frame time, and bounces it
	 * inside a fixed box from -640 to 640 by -320 to 320. Each bounce flips one velocity
	 * component, turns the sprite to the new heading and spends one life. When lives reach zero,
	 * the bullet is handed to the bullet collection for removal.
	 */
	using System;
	using UnityEngine;
	namespace ObroTor
	{
		public class BulletMove : MonoBehaviour
		{
			#region CONFIG
			private float limitTop;
			private float limitBottom;
			private float limitLeft;
			private float limitRight;
			private int lifeTime;
			#endregion

			#region COMPONENT
			private RectTransform trans;
			private Bullet bullet;
			#endregion
			private Transform thisTransform;

			public Action<Bullet> removeAction;
			public new Transform transform { get { if (thisTransform == null) thisTransform = base.transform; return thisTransform; } }

			public void SetUp(Bullet bullet)
			{
				this.bullet = bullet;
				trans = GetComponent<RectTransform>();
				InitConfig();
				removeAction =new Action<Bullet>( bullet.bancaGameLogic.bulletCollection.RemoveBullet);
				UpdateRotation();
			}
			private void InitConfig()
			{

				limitRight = 640f;
				limitLeft = -640f;
				limitTop = 320f;
				limitBottom = -320f;
				lifeTime = CONFIG.LIFE_TIME;
			}

			private void Update()
			{
				Move();
			}
			private void UpdateRotation()
			{
				// Points the sprite's up axis along the velocity, so a velocity of (0, 5) leaves
				// it unrotated.
				trans.rotation =  Quaternion.LookRotation(Vector3.forward,new Vector3(bullet.bulletProperties.velocityX,bullet.bulletProperties.velocityY,0));
			}
			private void Move()
			{
				Vector3 currentPosition = transform.localPosition;
				Vector3 targetPosition = currentPosition;
				targetPosition.x = currentPosition.x + bullet.bulletProperties.velocityX*Time.deltaTime;
				targetPosition.y = currentPosition.y + bullet.bulletProperties.velocityY*Time.deltaTime;
				// On a frame that would cross an edge, the bullet stays where it is and only
				// reverses; it moves again on the next frame.
				if (CheckDirection(targetPosition) == false)
				{
					SetPosition(targetPosition);
				}
			}
			private bool CheckDirection(Vector3 checkPosition)
			{
				// Side edges are checked first, so crossing a corner flips only velocityX on this
				// frame; the y flip follows on a later frame.
				if (checkPosition.x >= limitRight || checkPosition.x <= limitLeft)
				{
					bullet.bulletProperties.velocityX *= -1;
					lifeTime--;
					UpdateRotation();
					if(lifeTime <= 0)
					{
						removeAction.Invoke(bullet);
					}
					return true;
				}
				else if (checkPosition.y >= limitTop || checkPosition.y <= limitBottom)
				{
					bullet.bulletProperties.velocityY *= -1;
					lifeTime--;
					UpdateRotation();
					if (lifeTime <= 0)
					{
						removeAction.Invoke(bullet);
					}
					return true;
				}
				return false;
			}

			private void SetPosition(Vector3 position)
			{
				transform.localPosition = position;
			}
		} 
	}
