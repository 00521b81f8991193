
/*
 * Drives a pager made of three numbered buttons plus Start, Back, Next and End buttons.
 * LoadTotalPage resets the pager for a new page count. Every click goes through LoadPage, which
 * highlights one numbered button and, when there are more than three pages, relabels the three
 * buttons as a sliding window of page numbers. LoadPage also toggles the edge buttons and then
 * reports the chosen page through CallLoadPage. The first, second and third fields hold the page
 * numbers the numbered buttons currently stand for, so a click loads whatever that button's label
 * shows.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

public class PageManager : MonoBehaviour
{
    public int start;
    public int back;
    public int first;
    public int second;
    public int third;
    public int next;
    public int end;

    public Button btnStart;
    public Button btnBack;
    public Button btnFirst;
    public Button btnSecond;
    public Button btnThird;
    public Button btnNext;
    public Button btnEnd;

    public Text txtFirst;
    public Text txtSecond;
    public Text txtThird;

    public int TotalPage;
    public int currentPage;

    public Color norColor;
    public Color activeColor;

    // Use this for initialization
    void Start()
    {
        // The listeners read currentPage, first, second, third and TotalPage when clicked, not
        // when registered, so they follow later changes to the window.
        btnStart.onClick.AddListener(() =>
        {
            LoadPage(1);
        });
        btnBack.onClick.AddListener(() =>
        {
            LoadPage(currentPage - 1);
        });
        btnFirst.onClick.AddListener(() =>
        {
            LoadPage(first);
        });
        btnSecond.onClick.AddListener(() =>
        {
            LoadPage(second);
        });
        btnThird.onClick.AddListener(() =>
        {
            LoadPage(third);
        });
        btnNext.onClick.AddListener(() =>
        {
            LoadPage(currentPage + 1);
        });
        btnEnd.onClick.AddListener(() =>
        {
            LoadPage(TotalPage);
        });
    }

    /// <summary>
    /// Resets to page 1 without invoking CallLoadPage. Start and Back are always hidden here, and
    /// with three or fewer pages Next and End are hidden too. Zero or one page hides all numbered
    /// buttons, and two pages hides only the third.
    /// </summary>
    public void LoadTotalPage(int totalPage)
    {
        btnStart.gameObject.SetActive(false);
        btnBack.gameObject.SetActive(false);
        btnNext.gameObject.SetActive(true);

        btnFirst.gameObject.SetActive(true);
        btnEnd.gameObject.SetActive(true);
        btnSecond.gameObject.SetActive(true);
        btnThird.gameObject.SetActive(true);

        TotalPage = totalPage;

        txtFirst.text = "1";
        txtSecond.text = "2";
        txtThird.text = "3";

        if(totalPage <= 3)
        {
            btnNext.gameObject.SetActive(false);
            btnEnd.gameObject.SetActive(false);

            if(totalPage ==0)
            {
                btnFirst.gameObject.SetActive(false);
                btnSecond.gameObject.SetActive(false);
                btnThird.gameObject.SetActive(false);
            }

            if (totalPage == 1)
            {
                btnFirst.gameObject.SetActive(false);
                btnSecond.gameObject.SetActive(false);
                btnThird.gameObject.SetActive(false);
            }

            if (totalPage == 2)
            {
                btnThird.gameObject.SetActive(false);
            }
        }
        first = 1;
        second = 2;
        third = 3;
        currentPage = 1;

        btnFirst.image.color = activeColor;
        btnSecond.image.color = norColor;
        btnThird.image.color = norColor;
    }
    void LoadPage(int page)
    {
        btnFirst.image.color = norColor;
        btnSecond.image.color = norColor;
        btnThird.image.color = norColor;

        // With three or fewer pages the labels stay 1, 2 and 3, and only the highlight and
        // currentPage change.
        if(TotalPage <= 3)
        {
            if(page == 1)
            {
                btnFirst.image.color = activeColor;
            }
            if (page == 2)
            {
                btnSecond.image.color = activeColor;
            }
            if (page == 3)
            {
                btnThird.image.color = activeColor;
            }


            currentPage = page;

            
        }
        else
        {
            if (page == 1)
            {
                btnFirst.image.color = activeColor;

                currentPage = 1;

                btnEnd.gameObject.SetActive(true);
                btnNext.gameObject.SetActive(true);

                btnStart.gameObject.SetActive(false);
                btnBack.gameObject.SetActive(false);

                first = 1;
                txtFirst.text = "1";

                second = 2;
                txtSecond.text = "2";

                third = 3;
                txtThird.text = "3";
            }
            else if (page == TotalPage)
            {
                btnThird.image.color = activeColor;

                currentPage = TotalPage;

                btnStart.gameObject.SetActive(true);
                btnBack.gameObject.SetActive(true);

                btnEnd.gameObject.SetActive(false);
                btnNext.gameObject.SetActive(false);

                first = TotalPage - 2;
                txtFirst.text = (TotalPage - 2) + "";

                second = TotalPage - 1;
                txtSecond.text = (TotalPage - 1) + "";

                third = TotalPage;
                txtThird.text = (TotalPage) + "";
            }
            else
            {
                // Any other page sits in the middle button. With 10 pages, page 5 shows 4, 5, 6,
                // and clicking the button labelled 4 then shows 3, 4, 5. Page 2 shows 1, 2, 3 with
                // the middle button highlighted, while Start and Back stay visible.
                btnSecond.image.color = activeColor;

                currentPage = page;

                btnStart.gameObject.SetActive(true);
                btnBack.gameObject.SetActive(true);

                btnEnd.gameObject.SetActive(true);
                btnNext.gameObject.SetActive(true);

                first = page - 1;
                txtFirst.text = (page - 1) + "";

                second = page;
                txtSecond.text = (page) + "";

                third = page + 1;
                txtThird.text = (page + 1) + "";
            }
        }
        

        // CallLoadPage must be assigned before any button is clicked, because invoking a null
        // delegate throws NullReferenceException.
        CallLoadPage(page);
    }

    /// <summary>
    /// Receives the selected page number after the buttons and currentPage have been updated.
    /// </summary>
    public System.Action<int> CallLoadPage;
    // Update is called once per frame
    void Update()
    {

    }
}
