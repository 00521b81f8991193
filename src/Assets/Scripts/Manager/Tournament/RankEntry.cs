/*
 * Shows one tournament leaderboard entry. Init clears and hides it. MapData fills name, score,
 * position, avatar, rank badge, win-type badge, stars and prize from a DataUser. SetWinPrize
 * changes only the prize.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Model.Tournament;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament
{
    public class RankEntry : MonoBehaviour
    {
        public Image ImgAvatar;
        public Image ImgRank; 
        public Image ImgBigWin;
        public Text TxtUsername;
        public Text TxtScore;
        public Text TxtPos;
        public Text TxtPrize;
        public Text TxtWinType;
        public List<Image> ImgStars;
        public List<Sprite> SprWinType;
        public List<Sprite> SprRankType;
        public GameObject ObjEffectMyPlayer;

        private void Start()
        {
            Init();
        }

        /// <summary>
        /// Hides the whole entry as well as clearing its fields, so it stays invisible until
        /// MapData runs.
        /// </summary>
        public void Init()
        {
            TxtUsername.text = string.Empty;
            TxtScore.text = string.Empty;
            TxtWinType.text = string.Empty;
            TxtPos.text = string.Empty;
            TxtPrize.text = string.Empty;
            ImgBigWin.gameObject.SetActive(false);
            InitStar();
            ObjEffectMyPlayer.SetActive(false);
            gameObject.SetActive(false);
        }

        private void InitStar()
        {
            foreach (Image image in ImgStars)
            {
                image.gameObject.SetActive(false);
            }
        }

        public void MapData(DataUser dataUser, bool isMine = false, long prize = 0)
        {
            gameObject.SetActive(true);
            TxtUsername.text = dataUser.Nickname;
            TxtScore.text = Utils.NumberGroup(dataUser.TotalScore);
            TxtPos.text = dataUser.Position.ToString();

            ImgAvatar.sprite = dataUser.AvatarId >= BDontDestroySingleton<GameManager>.Instance.AvatarSprites.Count ?
                BDontDestroySingleton<GameManager>.Instance.AvatarSprites[0] :
                BDontDestroySingleton<GameManager>.Instance.AvatarSprites[dataUser.AvatarId];

            // First place takes badge 0, even for the local player. The local player in any other
            // place gets badge 1, and everyone else gets badge 2.
            if (dataUser.Position == 1)
            {
                ImgRank.sprite = SprRankType[0];
            }
            else if (dataUser.AccountId == BDontDestroySingleton<GameManager>.Instance.AccountInfo.AccountID)
            {
                ImgRank.sprite = SprRankType[1];
            }
            else
            {
                ImgRank.sprite = SprRankType[2];
            }

            // Any win type other than Normal shows the badge, and ConvertWinType also sets the
            // badge's sprite.
            if (dataUser.WinType != (int)TourVqrManager.EWinType.Normal)
            {
                ImgBigWin.gameObject.SetActive(true);
                TxtWinType.text = ConvertWinType((TourVqrManager.EWinType)dataUser.WinType);
            }
            else
            {
                ImgBigWin.gameObject.SetActive(false);
            }

            // Stars are cleared, then one star is lit per Retry. If Retry exceeds the star count,
            // every star is lit and the index exception is caught, so the rest of MapData still
            // runs.
            InitStar();
            try
            {
                for (int i = 0; i < dataUser.Retry; i++)
                {
                    ImgStars[i].gameObject.SetActive(true);
                }
            }
            catch (Exception)
            {

            }
            ObjEffectMyPlayer.SetActive(isMine);
            TxtPrize.text = Utils.NumberGroup(prize);
        }

        public void SetWinPrize(long winPrize)
        {
            TxtPrize.text = Utils.NumberGroup(winPrize);
        }

        /// <summary>
        /// Returns the badge label and sets the badge sprite as a side effect, with BigWin and X2
        /// sharing sprite 0. Normal returns an empty label, and any other value returns null.
        /// </summary>
        private string ConvertWinType(TourVqrManager.EWinType type)
        {
            switch (type)
            {
                case TourVqrManager.EWinType.Normal:
                    return string.Empty;
                case TourVqrManager.EWinType.BigWin:
                    ImgBigWin.sprite = SprWinType[0];
                    return "Thắng lớn";
                case TourVqrManager.EWinType.Bonus:
                    ImgBigWin.sprite = SprWinType[1];
                    return "Bonus";
                case TourVqrManager.EWinType.FreeSpin:
                    ImgBigWin.sprite = SprWinType[2];
                    return "FreeSpin";
                case TourVqrManager.EWinType.X2:
                    ImgBigWin.sprite = SprWinType[0];
                    return "X2";
            }

            return null;
        }
    }
}
