/*
 * Shows one page of history or statistics in the fixed Rows, formatting each server row as a
 * single text line. CallHistory_One and CallStatistic_One reset to page 1 and record which list is
 * open; the page buttons then ask the subclass to load that list's next or previous page.
 * ShowHistoryPage and ShowStatisticPage are public and leave Page as it is, so a loaded page's
 * answer can be shown under its own number.
 */
using UnityEngine;
using UnityEngine.UI;
using Normelor.Slot.Olympia;

namespace Normelor.Slot
{
    /// <summary>
    /// The history and statistics panel of Olympia and Dancing: one row a line, paged by the server's
    /// totalPage; turning a page asks the game for that page again.
    /// </summary>
    public abstract class SlotStatistic<T> : BSingleton<T> where T : MonoBehaviour
    {
        public Text[] Rows = new Text[0];
        public Text TxtPage;
        public Button BtnNext;
        public Button BtnPrev;
        public int Page = 1;
        public int PageCount;

        private bool _isHistory;

        private void Start()
        {
            BtnNext.onClick.AddListener(() => TurnPage(1));
            BtnPrev.onClick.AddListener(() => TurnPage(-1));
        }

        public void CallHistory_One(HistoryModel response)
        {
            // Remembers the open list so TurnPage loads history rather than statistics.
            _isHistory = true;
            Page = 1;
            ShowHistoryPage(response);
        }

        public void ShowHistoryPage(HistoryModel response)
        {
            PageCount = response.totalPage;
            ShowRows(response.lst.Count, i =>
            {
                var row = response.lst[i];
                return "#" + row.spinID + "  " + row.createdDate.FormatDateTime() + "  " + row.betValue.NumberGroup() + "  " + row.totalLine + "  " + row.prizeValue.NumberGroup();
            });
        }

        public void CallStatistic_One(StatisticModel response)
        {
            _isHistory = false;
            Page = 1;
            ShowStatisticPage(response);
        }

        public void ShowStatisticPage(StatisticModel response)
        {
            PageCount = response.totalPage;
            ShowRows(response.lst.Count, i =>
            {
                var row = response.lst[i];
                return row.createdTime.FormatDateTime() + "  " + row.username + "  " + row.betValue.NumberGroup() + "  " + row.prizeValue.NumberGroup();
            });
        }

        private void ShowRows(int count, System.Func<int, string> text)
        {
            for (int i = 0; i < Rows.Length; i++)
            {
                // Rows beyond the answer are blanked; e.g. 8 rows and 3 items leave rows 4 to 8
                // empty, and page 2 of 5 shows 2/5.
                Rows[i].text = i < count ? text(i) : string.Empty;
            }
            TxtPage.text = Page + "/" + PageCount;
        }

        private void TurnPage(int step)
        {
            int page = Page + step;
            // Out-of-range steps do nothing: Prev on page 1, Next on the last page, and any turn
            // while PageCount is 0.
            if (page < 1 || page > PageCount)
            {
                return;
            }
            // Page moves before the load, so the page text shows the new number when the answer
            // arrives.
            Page = page;
            if (_isHistory)
            {
                LoadHistory(page);
            }
            else
            {
                LoadStatistic(page);
            }
        }

        protected abstract void LoadHistory(int page);
        protected abstract void LoadStatistic(int page);
    }

    /// <summary>
    /// A game's win effects: each shows its object (and the prize) for a while, then hides it.
    /// </summary>
    public class SlotEffects<T> : BSingleton<T> where T : MonoBehaviour
    {
        /// <summary>
        /// A coroutine, so it must be started with StartCoroutine; it waits the given seconds, then
        /// hides the effect.
        /// </summary>
        protected System.Collections.IEnumerator ShowFor(GameObject effect, Text text, long prize, float seconds)
        {
            if (text != null)
            {
                text.text = Utils.NumberGroup(prize);
            }
            effect.SetActive(true);
            yield return new WaitForSeconds(seconds);
            effect.SetActive(false);
        }

        protected static void Hide(GameObject effect)
        {
            effect.SetActive(false);
        }
    }
}
