/*
 * Keeps a battle leaderboard. Players are added in join order and their points updated; after each
 * change the list is sorted by points, highest first, and written into the fixed row views. The
 * main player's row is shown in yellow, and a white line marker moves to that row's scaled
 * position from listPosSitting. FillInfoWinEqual moves a chosen player to first place before the
 * redraw, and ResetInfo clears players and hides every row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CytaLor
{
    public class BattleUI : MonoBehaviour
    {
        public RectTransform infoLeaderBoard;

        public RectTransform WhiteLine;

        [HideInInspector]
        public float timeCount;

        public BattleViewUserInfo[] userInfoView;

        public UpdateTimeForServer battleTime;

        private List<UserInfoRank> listUser;

        /// <summary>
        /// Marker positions per rank row, in unscaled coordinates converted by
        /// AppUtils.GetPositonFollowScale. There must be an entry for every row shown.
        /// </summary>
        public List<Vector2> listPosSitting;

        public void AddPlayerToLeaderBoard(long userId, string name)
        {
            if (listUser == null)
            {
                listUser = new List<UserInfoRank>();
            }
            var info = new UserInfoRank(userId, name, 0);
            listUser.Add(info);
            // Each new player activates the next row in join order; more players than userInfoView
            // entries throws.
            userInfoView[listUser.Count - 1].gameObject.SetActive(true);
        }

        /// <summary>
        /// Requires at least one AddPlayerToLeaderBoard call first, since listUser is created
        /// there. An unknown id changes no points but still redraws.
        /// </summary>
        public void UpdatePointPlayer(int userId, long point)
        {
            UserInfoRank info = null;
            foreach (var userInfo in listUser)
            {
                if (userInfo.userId == userId)
                {
                    info = userInfo;
                    break;
                }
            }
            if (info != null)
            {
                info.point = point;
            }
            FillInfoToLeaderBoard();
        }

        /// <summary>
        /// The winner is swapped into index 0. Because the sort below only swaps on a strictly
        /// lower point, a first entry holding the top score stays first. Example: A 50, B 50 with
        /// winner B gives B, A.
        /// </summary>
        public void FillInfoWinEqual(int userId)
        {
            for (int i = 0; i < listUser.Count; i++)
            {
                if (listUser[i].userId == userId)
                {
                    if (i == 0)
                    {
                        return;
                    }
                    UserInfoRank AAA = listUser[0].Clone();
                    listUser[0] = listUser[i].Clone();
                    listUser[i] = AAA;
                    break;
                }
            }
            FillInfoToLeaderBoard();
        }

        public void FillInfoToLeaderBoard()
        {
            // Exchange sort in descending order: each position a ends up with the highest
            // remaining point, swapping only when strictly lower.
            for (int a = 0; a < listUser.Count - 1; a++)
            {
                for (int b = a + 1; b < listUser.Count; b++)
                {
                    if (listUser[a].point < listUser[b].point)
                    {
                        var temp = listUser[a].Clone();
                        listUser[a] = listUser[b].Clone();
                        listUser[b] = temp;
                    }
                }
            }

            for (int i = 0; i < listUser.Count; i++)
            {
                string name = string.Empty;
                // The main player is matched by username, and the formatted name is wrapped in a
                // yellow rich-text color tag.
                if (listUser[i].name.Equals(MainPlayerInfo._instance.username))
                {
                    name += "<color=#ffff00ff>";
                }
                name += AppUtils.formatUsername(listUser[i].name);
                if (listUser[i].name.Equals(MainPlayerInfo._instance.username))
                {
                    name += "</color>";
                }
                userInfoView[i].userName.text = name;
                userInfoView[i].money.text = AppUtils.formatMoney4(listUser[i].point);
                if (listUser[i].name.Equals(MainPlayerInfo._instance.username))
                {
                    Vector2 point;
                    var temp = listPosSitting[i];
                    point = AppUtils.GetPositonFollowScale(temp.x, listPosSitting[i].y);
                    WhiteLine.transform.localPosition = new Vector3(point.x, point.y, 0);
                }
            }
        }

        public void ResetInfo()
        {
            if (listUser != null)
            {
                listUser.Clear();
            }

            for (int i = 0; i < userInfoView.Length; i++)
            {
                userInfoView[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the panel and starts the countdown from time, or hides the panel.
        /// </summary>
        public void SetTimeCount(bool isShow, int time, UnityAction eventWhenEnd = null)
        {
            if (isShow)
            {
                gameObject.SetActive(true);
                battleTime.SetStartTime(time);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// A leaderboard entry. Clone returns a separate object with the same id, name and points.
    /// </summary>
    class UserInfoRank
    {
        public long userId;
        public string name;
        public long point;

        public UserInfoRank()
        {
        }

        public UserInfoRank(long userId, string name, long point)
        {
            this.userId = userId;
            this.name = name;
            this.point = point;
        }

        public UserInfoRank Clone()
        {
            UserInfoRank user = new UserInfoRank();
            user.userId = userId;
            user.name = name;
            user.point = point;
            return user;
        }
    }
}
