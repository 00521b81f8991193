/*
 * Moves a bullet across the canvas in a straight line that bounces off the four edges, and passes
 * fish hits on to the game logic. Init sets the sprite, collider and per-frame velocity from the
 * gun and a tangent, may report the shot to the server, and orients the bullet. Update then calls
 * Move every frame. Move reflects the direction at the edges and counts each bounce against
 * lifeTime until the bullet is removed and recycled. GetXByTime and GetYByTime compute a position
 * for an elapsed time by unfolding the bounces, and they share the direction and lifeTime fields
 * with Move.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace CytaLor
{
    public class Bullet : MonoBehaviour
    {
        public string bulletIdClient;
        public CircleCollider2D bulletCollider;
        /// <summary>
        /// The current and begin direction fields act as sign multipliers on the matching velocity;
        /// Move and the time-based methods negate the current ones on each bounce.
        /// </summary>
        private int currentDirectionX;
        private int currentDirectionY;
        /// <summary>
        /// Counts down the remaining bounces. Every edge hit in Move and every full width or height
        /// crossed in GetXByTime or GetYByTime subtracts from it, and reaching zero removes the
        /// bullet only when isUseTimeLife is set.
        /// </summary>
        private int lifeTime;
        private int beginDirectionX;
        private int beginDirectionY;
        private float angle;
        /// <summary>
        /// Movement per frame step along each axis in scaled canvas units; Move multiplies it by
        /// deltaTime divided by timeFrameFerSecond.
        /// </summary>
        private float velocityX;
        private float velocityY;
        private bool isMove = true;
        public int gunId;
        public int userId;
        public RectTransform trans;
        public long startTimeMove;
        public Sprite[] bulletSprite;
        private float size;
        /// <summary>
        /// Canvas edges in local coordinates with the origin at the canvas centre, set in Start
        /// from Constant's canvas size.
        /// </summary>
        private float limitLefp, limitRight, limitBottom, limitTop;
        private Vector3 startPos, endPos;
        private float timeMove;
        /// <summary>
        /// Quadrant of travel, used by Move so an edge flips the direction only when the bullet is
        /// heading into that edge.
        /// </summary>
        enum BulletDirection
        {
            RightUp,
            RightDown,
            LeftDowm,
            LeftUp
        }

        private float timeFrameFerSecond;
        private BulletDirection bulletDirectionState;
        public Image bulletImage;
        public float boxRadius = 20;

        private void Start()
        {
            // Local positions are centred, so half the canvas size gives each edge; for example,
            // an 800 wide canvas gives limits of -400 and 400.
            limitRight = Constant.canvasWidth / 2;
            limitLefp = -Constant.canvasWidth / 2;
            limitTop = Constant.canvasHeight / 2;
            limitBottom = -Constant.canvasHeight / 2;
            timeFrameFerSecond = Config.GetInstance().TIME_FRAME_PER_SECOND;
            trans.sizeDelta = Converter.ScaleFollowWidth(trans.sizeDelta.x, trans.sizeDelta.y);
        }
        private void Update()
        {
            Move();
        }
        /// <summary>
        /// Set by Init. With a configured bulletTime of zero or less, bounces are still counted but
        /// never remove the bullet.
        /// </summary>
        bool isUseTimeLife = true;
        public void Init(int sittingId, int gunId, float tan, int beginDirectionX, int beginDirectionY, long startTimeMove, string bulletId = "", bool isAI = false)
        {
            ChangeBulletImage(gunId);
            ChangeBoxRadiusByGunId(gunId);
            // Without a given id, one is built by concatenating gun, seat and start time as text;
            // for example, gun 3, seat 2 and start 1000 give "321000".
            if (bulletId == string.Empty)
            {
                bulletIdClient = gunId.ToString() + sittingId.ToString() + startTimeMove.ToString();
            }
            else
            {
                bulletIdClient = bulletId;
            }

            lifeTime = Config.GetInstance().configSetting.bulletTime;
            if (lifeTime > 0)
            {
                isUseTimeLife = true;
            }
            else
            {
                isUseTimeLife = false;
            }

            this.beginDirectionX = beginDirectionX;
            this.beginDirectionY = beginDirectionY;

            currentDirectionX = beginDirectionX;
            currentDirectionY = beginDirectionY;

            this.gunId = gunId;
            this.startTimeMove = startTimeMove;
            userId = sittingId;
            // Atan returns an angle between -90 and 90 degrees, so the cosine term is never
            // negative and the sine term carries the sign of tan. The horizontal heading comes
            // from beginDirectionX.
            angle = Mathf.Atan(tan);
            velocityX = Converter.ConvertFollowScaleX(FishHunterApiConfig.Instance.gameData.gameParameter.BulletVelocity * Mathf.Cos(angle), false);
            velocityY = Converter.ConvertFollowScaleY(FishHunterApiConfig.Instance.gameData.gameParameter.BulletVelocity * Mathf.Sin(angle), false);
            timeFrameFerSecond = Config.GetInstance().TIME_FRAME_PER_SECOND;
            SetPositionByTime(startTimeMove);
            // Seat -1 skips the network report. Otherwise, while connected, the signed velocity is
            // sent, multiplied by the begin directions and the player's actor direction, through
            // the AI or the player request depending on isAI.
            if (sittingId != -1)
            {
                if (PhotonServer.Instance.isConnect)
                {
                    if (!isAI)
                    {
                        GameControl.getInst().SendRequestShot(sittingId, velocityX * beginDirectionX * MainPlayerInfo._instance.GetActorDirection().x, velocityY * beginDirectionY * MainPlayerInfo._instance.GetActorDirection().y, gunId, bulletIdClient);
                    }
                    else
                    {
                        GameControl.getInst().SenRequestShotAI(sittingId, velocityX * beginDirectionX * MainPlayerInfo._instance.GetActorDirection().x, velocityY * beginDirectionY * MainPlayerInfo._instance.GetActorDirection().y, gunId, bulletIdClient);
                    }
                }
            }


            // Sets the initial rotation and quadrant so that the first Move checks the edges
            // against the correct heading.
            ChangeDirection();
            trans.localScale = Vector3.one;
        }

        public void Move()
        {
            if (isMove)
            {
                startPos = this.transform.localPosition;
                // Only x is clamped into the canvas, so a bullet that overshot a side edge
                // restarts from that edge.
                startPos.x = Mathf.Clamp(startPos.x, limitLefp, limitRight);
                // The quadrant test stops a bullet that is still past the edge after flipping from
                // flipping back on the next frame, because its state now points inward.
                if ((this.trans.localPosition.x >= limitRight && (bulletDirectionState == BulletDirection.RightDown || bulletDirectionState == BulletDirection.RightUp))
                    || (this.trans.localPosition.x <= limitLefp && (bulletDirectionState == BulletDirection.LeftUp || bulletDirectionState == BulletDirection.LeftDowm)))
                {
                    currentDirectionX *= -1;
                    lifeTime -= 1;
                    ChangeDirection();
                }
                if ((this.trans.localPosition.y >= limitTop && (bulletDirectionState == BulletDirection.LeftUp || bulletDirectionState == BulletDirection.RightUp))
                    || (this.trans.localPosition.y <= limitBottom && (bulletDirectionState == BulletDirection.RightDown || bulletDirectionState == BulletDirection.LeftDowm)))
                {
                    currentDirectionY *= -1;
                    lifeTime -= 1;
                    ChangeDirection();
                }
                float deltaMove = Time.deltaTime;
                // Velocity is per frame step, so deltaTime divided by timeFrameFerSecond converts
                // real time into steps; when deltaTime equals timeFrameFerSecond the bullet moves
                // exactly velocityX and velocityY.
                endPos.x = startPos.x + velocityX * currentDirectionX * (deltaMove / timeFrameFerSecond);
                endPos.y = startPos.y + velocityY * currentDirectionY * (deltaMove / timeFrameFerSecond);
                // Lerp with t of 1 returns endPos unchanged.
                SetPosition(Vector3.Lerp(this.trans.localPosition, endPos, 1));

                if (lifeTime <= 0 && isUseTimeLife)
                {
                    // Once its bounces are used up, the bullet is taken out of GameLogic's bullet
                    // list and returned to the pool.
                    GameLogic.instance.listBullet.Remove(this);
                    ObjectPool.Recycle(this.trans.gameObject);
                }
            }
        }

        private void ChangeDirection()
        {
            // LookRotation with forward as the view axis turns the bullet's up axis along its
            // actual velocity, so the sprite points where it travels.
            trans.rotation = Quaternion.LookRotation(Vector3.forward, new Vector3(velocityX * currentDirectionX, velocityY * currentDirectionY, 0));

            // A zero direction on either axis matches no branch, and the previous quadrant is
            // kept.
            if (currentDirectionX > 0 && currentDirectionY > 0)
            {
                bulletDirectionState = BulletDirection.RightUp;
            }
            else if (currentDirectionX > 0 && currentDirectionY < 0)
            {
                bulletDirectionState = BulletDirection.RightDown;
            }
            else if (currentDirectionX < 0 && currentDirectionY > 0)
            {
                bulletDirectionState = BulletDirection.LeftUp;
            }
            else if (currentDirectionX < 0 && currentDirectionY < 0)
            {
                bulletDirectionState = BulletDirection.LeftDowm;
            }
        }

        /// <summary>
        /// Gun ids 1 to 8 have fixed sizes; any other id leaves sizeDelta unchanged.
        /// </summary>
        private void SetSizeBulletById(int gunId)
        {
            //kich thuoc dai = rong bullet
            if (gunId == 1)
            {
                trans.sizeDelta = new Vector2(33, 59);
            }
            else if(gunId == 2)
            {
                trans.sizeDelta = new Vector2(33, 59);
            }
            else if (gunId == 3)
            {
                trans.sizeDelta = new Vector2(37, 68);
            }
            else if (gunId == 4)
            {
                trans.sizeDelta = new Vector2(43, 90);
            }
            else if (gunId == 5)
            {
                trans.sizeDelta = new Vector2(43, 90);
            }
            else if(gunId == 6)
            {
                trans.sizeDelta = new Vector2(44, 109);
            }
            else if (gunId == 7)
            {
                trans.sizeDelta = new Vector2(99, 80);
            }
            else if (gunId == 8)
            {
                trans.sizeDelta = new Vector2(26, 76);
            }
        }

        public void ChangeBoxRadiusByGunId(int gunId)
        {
            // An unlisted gun id keeps the previous boxRadius (20 at first) and gets a zero
            // offset.
            Vector2 offSet = new Vector2();
            if (gunId == 1)
            {
                boxRadius = 15;
                offSet = new Vector2(0, 15);
            }
            else if (gunId == 2)
            {
                boxRadius = 15;
                offSet = new Vector2(0, 20);
            }
            else if (gunId == 3)
            {
                boxRadius = 25;
                offSet = new Vector2(0, 15);
            }
            else if (gunId == 4)
            {
                boxRadius = 22;
                offSet = new Vector2(0, 32);
            }
            else if (gunId == 5)
            {
                boxRadius = 25;
                offSet = new Vector2(0, 25);
            }
            else if (gunId == 6)
            {
                boxRadius = 30;
                offSet = new Vector2(0, 30);
            }
            else if (gunId == 7)
            {
                offSet = new Vector2(0, 25);
                boxRadius = 20;
            }
            else if (gunId == 8)
            {
                offSet = new Vector2(0, 25);
                boxRadius = 25;
            }
            // The radius is scaled by the average of the horizontal and vertical conversions so it
            // stays circular when those scales differ; the offset is applied unscaled.
            var scaleRadius = (Converter.ConvertFollowScaleX(boxRadius) + Converter.ConvertFollowScaleY(boxRadius)) / 2;
            bulletCollider.radius = scaleRadius;
            bulletCollider.offset = offSet;
        }



        // coverload tinh bravanix cac diem o quy dao dan
        public float GetXByTime(float time)
        {
            float x = 0;
            float startX;
            // Shifts the centred position into the range 0 to canvasWidth, so that distance can be
            // measured from a wall.
            startX = this.trans.localPosition.x + Constant.canvasWidth / 2;
            float distance = time / timeFrameFerSecond * velocityX;
            int solanquay = 0;
            int chieuquay = 1;
            if (beginDirectionX > 0)
            {
                // When heading right, distance is total travel from the left wall and each whole
                // width crossed is one bounce; for example, width 1000, local x 300 and 500 of
                // travel give 800 + 500 = 1300 and one bounce.
                distance += startX;
                solanquay = (int)(distance / Constant.canvasWidth);
                if (solanquay % 2 == 0)
                {
                    chieuquay = -1;
                }
                else
                {
                    chieuquay = 1;
                }
            }
            else
            {
                // When heading left, distance is measured from the right wall instead, which
                // mirrors the sign pattern of chieuquay.
                distance += Constant.canvasWidth - startX;
                solanquay = (int)(distance / Constant.canvasWidth);
                if (solanquay % 2 == 0)
                {
                    chieuquay = 1;
                }
                else
                {
                    chieuquay = -1;
                }
            }

            // Distance minus the whole widths is the travel since the last wall. The example gives
            // 1 * (500 - 300) = 200: 200 to reach the right edge, then 300 back.
            x = chieuquay * ((Constant.canvasWidth / 2) - (distance - solanquay * Constant.canvasWidth));

            if (solanquay % 2 == 0)
            {
                currentDirectionX = beginDirectionX;
            }
            else
            {
                currentDirectionX = -beginDirectionX;
            }
            // Every call subtracts the bounces it counted from lifeTime and sets
            // currentDirectionX, so it changes the bullet's state as well as returning x.
            lifeTime -= solanquay;
            return x;
        }

        public float GetYByTime(float time)
        {
            // Uses the same unfolding as GetXByTime on the vertical axis with canvasHeight, and
            // updates currentDirectionY and lifeTime.
            float y = 0;
            float startY;
            startY = this.trans.localPosition.y + Constant.canvasHeight / 2;
            float distance = time / timeFrameFerSecond * velocityY;
            int solanquay = 0;
            int chieuquay = 1;
            if (beginDirectionY > 0)
            {
                distance += startY;

                solanquay = (int)(distance / Constant.canvasHeight);
                if (solanquay % 2 == 0)
                {
                    chieuquay = -1;
                }
                else
                {
                    chieuquay = 1;
                }
            }
            else
            {
                distance += Constant.canvasHeight - startY;

                solanquay = (int)(distance / Constant.canvasHeight);
                if (solanquay % 2 == 0)
                {
                    chieuquay = 1;
                }
                else
                {
                    chieuquay = -1;
                }
            }
            y = chieuquay * ((Constant.canvasHeight / 2) - (distance - solanquay * Constant.canvasHeight));
            if (solanquay % 2 == 0)
            {
                currentDirectionY = beginDirectionY;
            }
            else
            {
                currentDirectionY = -beginDirectionY;
            }

            lifeTime -= solanquay;

            return y;
        }

        public Vector3 GetPositionByTime(float time)
        {
            // The z of 90 is discarded, because SetPosition forces z to 0.
            return new Vector3(GetXByTime(time), GetYByTime(time), 90);
        }

        public void SetPositionByTime(long time)
        {
            // Elapsed time is the difference from startTimeMove divided by 1000, so 1500 apart
            // gives 1.5; zero or earlier times leave the bullet where it is.
            float millisecond = (time - startTimeMove) / 1000.0f;
            if (millisecond > 0)
            {
                SetPosition(GetPositionByTime(millisecond));
            }
        }

        private void SetPosition(Vector3 position)
        {
            this.transform.localPosition = position;
            // Rewrites the position so z is 0 whatever was passed in.
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, 0);
        }

        public void ChangeBulletImage(int gunId)
        {
            // gunId is 1-based, so gun 1 uses bulletSprite[0]; SetNativeSize then resizes the
            // image to the sprite.
            bulletImage.sprite = bulletSprite[gunId - 1];
            bulletImage.SetNativeSize();
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            // Only active objects tagged Fish reach the state check, and fish that are dying or
            // dead are ignored.
            if (other.gameObject.tag == "Fish" && other.gameObject.activeInHierarchy)
            {
                Fish fish = other.gameObject.GetComponent<Fish>();
                if (fish.fishState != FISH_STATE.ANIMATION_DIE && fish.fishState != FISH_STATE.DIE)
                {
                    GameLogic.instance.FishCollider(fish, this);
                }

            }
        }
    }

}
