/*
 * Shows a ranked list of event results fetched through the game manager's connector, with tabs for
 * a day view, a total view and a guide panel. The day and total tabs set _isDay and call LoadBXH,
 * which turns it into event type "1" or "2", hides the current rows and requests results for the
 * stored month/day/year date. The success callback fills pooled row objects through MappingDS and
 * hides the loading indicator. A calendar pick replaces the date and reloads under the current
 * tab. Rows are reused through GetDaiLyObject and hidden rather than destroyed.
 */
using Assets.Scripts.Model.HiLo;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class HiloBXHEvent : MonoBehaviour
{
    public Button btnDay;

    public Button btntotal;

    public Button btnGuide;

    public Transform contentBXH;
    public GameObject lineDaySample;
    public GameObject panelGuide;
    public GameObject panelContend;
    public GameObject typeReward1;
    public GameObject typeReward2;
    public Calendar calendar;
    /// <summary>
    /// The selected date, kept as numbers and as the string sent with each request.
    /// </summary>
    private int _day;
    private int _month;
    private int _year;
    private string date;
    private string eventType;

    private static Action<string> bsa;
    /// <summary>
    /// Starts true, so loads before any tab click use event type "1".
    /// </summary>
    private bool _isDay = true;
    /// <summary>
    /// Row pool that only grows; an inactive entry counts as free.
    /// </summary>
    private List<GameObject> _lsLineBXHDay = new List<GameObject>();

    private void Start()
    {
        // Each tab disables its own button so the open tab cannot be clicked again.
        btnDay.onClick.AddListener(() =>
        {
            btnDay.interactable = false;
            btntotal.interactable = true;
            btnGuide.interactable = true;
            panelGuide.SetActive(false);
            panelContend.SetActive(true);
            calendar.Close();
            _isDay = true;
            LoadBXH();
        });

        btntotal.onClick.AddListener(() =>
        {
            btnDay.interactable = true;
            btntotal.interactable = false;
            btnGuide.interactable = true;
            panelGuide.SetActive(false);
            panelContend.SetActive(true);
            calendar.Close();
            _isDay = false;
            LoadBXH();
        });


        // The guide tab leaves _isDay alone and does not reload, so the last list stays behind the
        // hidden content panel.
        btnGuide.onClick.AddListener(() =>
        {
            btnDay.interactable = true;
            btntotal.interactable = true;
            btnGuide.interactable = false;
            panelGuide.SetActive(true);
            calendar.Close();
            panelContend.SetActive(false);
        });

        _day = DateTime.Today.Day;
        _month = DateTime.Today.Month;
        _year = DateTime.Today.Year;
        // Two-digit month and day, for example month 3 and day 5 give "03/05/" followed by the
        // year.
        date = _month.ToString("00") + "/" + _day.ToString("00") + "/" + _year.ToString();

        // A picked day reloads with the current tab's event type.
        calendar.CallWhenChooseDay = LoadWhenChooseDay;

        LoadBXH();
    }

    void OnEnable()
    {
        LoadBXH();
    }
    void OnDisable()
    {
        calendar.Close();
    }

    private void LoadWhenChooseDay(int day, int month, int year)
    {
        _day = day;
        _month = month;
        _year = year;
        date = month.ToString("00") + "/" + day.ToString("00") + "/" + year.ToString();
        LoadBXH();
    }

    private void LoadBXH()
    {
        if (_isDay)
        {
            // Exactly one branch runs, so eventType is always "1" or "2" here.
            eventType = "1";
        }
        if (_isDay == false)
        {
            eventType = "2";
        }

        Clear();
        BDontDestroySingleton<GameManager>.Instance.Connector.GetTopEventHiLo(eventType, date, "10", (List<TopEventHiLoModel> response) =>
        {
            MappingDS(response);
            BDontDestroySingleton<GameManager>.Instance.HideLoading();


        }, (string fail) =>
        {
        });
    }
    private void Clear()
    {
        for (int i = 0; i < _lsLineBXHDay.Count; i++)
            _lsLineBXHDay[i].SetActive(false);

        typeReward1.SetActive(false);
        typeReward2.SetActive(false);

    }

    private void MappingDS(List<TopEventHiLoModel> ds)
    {

        // Clearing again means rows from an earlier response are hidden before this one fills the
        // pool.
        Clear();
        GetReward();

        // Content height is 33 per row, for example 10 rows give 330; width is kept.
        contentBXH.GetComponent<RectTransform>().sizeDelta = new Vector2(contentBXH.GetComponent<RectTransform>().sizeDelta.x, ds.Count * 33);
        for (int i = 0; i < ds.Count; i++)
        {
            // Each row is activated before the next call, so every entry gets a different pooled
            // object.
            GameObject go = GetDaiLyObject();
            go.SetActive(true);
            var line = go.GetComponent<TopEventHiLoLine>();
            line.txtSTT.text = ds[i].Position.ToString();
            line.txtAccount.text = ds[i].Nickname;
            line.txtCard.text = ds[i].CardWinData;
            line.txtWinValue.text = Utils.NumberGroup(ds[i].PrizeValue);
            // Only the time of day is shown, in 24-hour form.
            line.txtTime.text = ds[i].FinishedTime.ToString("HH:mm:ss");
        }
    }
    private void GetReward()
    {
        // Clear has hidden both reward panels, so only the matching one shows.
        if (eventType == "1")
        {
            typeReward1.SetActive(true);
        }
        if (eventType == "2")
        {
            typeReward2.SetActive(true);
        }
    }

    public GameObject GetDaiLyObject()
    {
        for (int i = 0; i < _lsLineBXHDay.Count; i++)
        {
            if (_lsLineBXHDay[i].activeInHierarchy == false)
            {
                return _lsLineBXHDay[i];
            }
        }

        // A new row is parented under the content, reset in scale and position, and left inactive
        // for the caller to activate.
        GameObject itemDS = Instantiate(lineDaySample);
        itemDS.transform.SetParent(contentBXH);
        itemDS.transform.localScale = Vector3.one;
        itemDS.transform.localPosition = Vector3.zero;
        itemDS.SetActive(false);

        _lsLineBXHDay.Add(itemDS);
        return itemDS;
    }

    void Update()
    {

    }
}
