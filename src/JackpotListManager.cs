/*
 * Polls the server for jackpot lists every five seconds while enabled and passes the results on in
 * one of two ways. With room buttons assigned, it keeps a selected room, reorders ListEntry
 * children to follow the server's order for that room, and raises OnGetJackpotSuccess. Without
 * buttons it raises OnGetSlotJackpotSuccess, leaving display to the JackpotElement instances
 * listening on it. Fishing mode always uses room 1 and goes straight to FillData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;
using Assets.Scripts.Manager;


public class JackpotListManager : MonoBehaviour
{
    public List<JackpotListEntry> ListEntry;

    public LIST_JACKPOT_TYPE listJackpotType = LIST_JACKPOT_TYPE.SLOT;

    public delegate void GetJackpotList(List<SlotJackpotModel> jackpots, int roomId);
    public static event GetJackpotList OnGetJackpotSuccess;

    public delegate void GetSlotJackpotList(List<SlotJackpotModel> jackpots);
    public static event GetSlotJackpotList OnGetSlotJackpotSuccess;

    //============Instance Variable============
    private readonly List<SlotJackpotModel> _listModel = new List<SlotJackpotModel>();


    //============Unity Live Cycle===========

    void OnEnable()
    {
        ChangeRoom(3);
        // Calls GetListJackpot by its string name, so renaming that method would silently stop the
        // polling.
        InvokeRepeating("GetListJackpot", 0f, 5f);
    }

    void OnDisable()
    {
        CancelInvoke("GetListJackpot");
    }

    private int _roomId = 1;

    public Button BtnRoom1, BtnRoom2, BtnRoom3;

    void Start()
    {
        // A null BtnRoom1 is treated as meaning no room buttons at all; the other two buttons are
        // not checked.
        if (BtnRoom1 == null)
        {
            return;
        }

        BtnRoom1.onClick.AddListener(() =>
            {
                ChangeRoom(1);
            });

        BtnRoom2.onClick.AddListener(() =>
            {
                ChangeRoom(2);
            });
        BtnRoom3.onClick.AddListener(() =>
            {
                ChangeRoom(3);
            });
    }

    /// <summary>
    /// Get danh sách jackpots
    /// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true)]
    private void GetListJackpot()
    {
        // moi ban ca chi co 1 bang jackpot, dung room 1
        if (listJackpotType == LIST_JACKPOT_TYPE.FISHING)
        {
            _roomId = 1;

            GameManager.Instance.Connector.GetListFishingJackpot(FillData);
            return;
        }

        GameManager.Instance.Connector.GetListJackpot(OnGetListJackpotSuccess);
    }


    //==============Instance Method=============

    // Callback Lay thong tin jackpot thành công
    void OnGetListJackpotSuccess(List<SlotJackpotModel> jackpots)
    {
        // The same null check decides the mode, so button-less managers never reorder ListEntry.
        if (BtnRoom1 == null)
        {
            if (OnGetSlotJackpotSuccess != null)
            {
                OnGetSlotJackpotSuccess(jackpots);
            }

            return;
        }

        FillData(jackpots);
    }

    private void FillData(List<SlotJackpotModel> jackpots)
    {
        if (OnGetJackpotSuccess != null)
        {
            OnGetJackpotSuccess(jackpots, _roomId);
        }

        // lay nhung room hien tai
        foreach (var t in jackpots)
        {
            // Collects the selected room's entries in server order; a list with several rooms per
            // game keeps one entry per game here.
            if (t.RoomID == _roomId)
            {
                _listModel.Add(t);
            }
        }

        //define thu tu hien thi, luu duong link game vao list

        for (var i = 0; i < ListEntry.Count; i++)
        {
            for (var j = 0; j < _listModel.Count; j++)
            {
                if (ListEntry[i].GameId == _listModel[j].GameID)
                {
                    // An entry's sibling index becomes its position in the filtered list: if room
                    // entries arrive as game 5 then game 2, the entry for game 2 moves to index 1.
                    // Entries with no match keep their place.
                    ListEntry[i].gameObject.transform.SetSiblingIndex(j);
                }
            }
        }

        _listModel.Clear();
    }



    private void ChangeRoom(int room)
    {
        GetListJackpot();

        _roomId = room;

        if (BtnRoom1 == null)
        {
            return;
        }

        // The selected room's button is made non-interactable and the other two interactable; any
        // other room number leaves the buttons unchanged.
        if (room == 1)
        {
            BtnRoom1.interactable = false;
            BtnRoom2.interactable = true;
            BtnRoom3.interactable = true;
        }
        else if (room == 2)
        {
            BtnRoom1.interactable = true;
            BtnRoom2.interactable = false;
            BtnRoom3.interactable = true;
        }
        else if (room == 3)
        {
            BtnRoom1.interactable = true;
            BtnRoom2.interactable = true;
            BtnRoom3.interactable = false;

        }
    }

}
