/*
 * Lists tournament sessions in the lobby grid eight at a time, filtered by fee, status and type
 * dropdowns. On each enable it rebuilds the three dropdowns with a header option at index 0 and
 * fetches data. Each filter change converts the dropdown index into the value the server call
 * expects and fetches again, with page 1 and size 100. The response replaces _listRoom and resets
 * to page 1, and Next and Pre re-slice that cached list locally into ListRoomElement.
 */
namespace Assets.Scripts.Manager.Tournament.PokerTournament.Lobby
{
    using System.Collections.Generic;

    using Assets.Scripts.Model.Tournament.PokerTournament;
    using UnityEngine;
    using UnityEngine.UI;

    public class PokerGridRoomManager : MonoBehaviour
    {
        public Button BtnNext;
        public Button BtnPre;
        public Dropdown DrFee;
        public Dropdown DrStatus;
        public Dropdown DrType;
        public Text TxtCurrentPage;
        public List<PokerGridRoomElement> ListRoomElement;
        private int _curPage = 1;
        /// <summary>
        /// Fee filter from OnDrFeeChanged; 0 comes from the header option.
        /// </summary>
        private int _betValue;
        /// <summary>
        /// Status filter computed as dropdown index minus 2, so its starting value -2 matches the
        /// header option at index 0.
        /// </summary>
        private int _status = -2;
        /// <summary>
        /// Type filter is the raw dropdown index: 0 for the header, 1 for normal, 2 for VIP.
        /// </summary>
        private int _type;
        private List<TournamentSession> _listRoom;
        private void Start()
        {
            this.BtnNext.onClick.AddListener(this.NextPage);
            this.BtnPre.onClick.AddListener(this.PrePage);
            this.DrFee.onValueChanged.AddListener(this.OnDrFeeChanged);
            this.DrStatus.onValueChanged.AddListener(this.OnDrStatusChanged);
            this.DrType.onValueChanged.AddListener(this.OnDrTypeChanged);
        }

        private void OnEnable()
        {
            this.Init();
            this.GetData();
        }

        private void Init()
        {
            // Each dropdown is rebuilt and set back to index 0, its header option, on every
            // enable.
            this.CreateDrFee();
            this.CreateDrStatus();
            this.CreateDrType();
        }
        private void CreateDrFee()
        {
            this.DrFee.ClearOptions();
            // The option order must match the index-to-fee switch in OnDrFeeChanged.
            var dropdownOption = new List<Dropdown.OptionData>
            {
                new Dropdown.OptionData("Phí tham gia"),
                new Dropdown.OptionData("10.000"),
                new Dropdown.OptionData("50.000"),
                new Dropdown.OptionData("100.000"),
                new Dropdown.OptionData("200.000")
            };
            this.DrFee.AddOptions(dropdownOption);
            this.DrFee.value = 0;
        }

        private void CreateDrStatus()
        {
            this.DrStatus.ClearOptions();
            // The option order must match the index-minus-2 rule in OnDrStatusChanged.
            var dropdownOption = new List<Dropdown.OptionData>
            {
                new Dropdown.OptionData("Trạng thái"),
                new Dropdown.OptionData("Đang mở đăng ký"),
                new Dropdown.OptionData("Đang chạy"),
                new Dropdown.OptionData("Đã kết thúc"),
                new Dropdown.OptionData("Đã huỷ")
            };
            this.DrStatus.AddOptions(dropdownOption);
            this.DrStatus.value = 0;
        }

        private void CreateDrType()
        {
            this.DrType.ClearOptions();
            var dropdownOption = new List<Dropdown.OptionData>
            {
                new Dropdown.OptionData("Loại"),
                new Dropdown.OptionData("Thường"),
                new Dropdown.OptionData("Vip")
            };
            this.DrType.AddOptions(dropdownOption);
            this.DrType.value = 0;
        }

        private void OnDrFeeChanged(int value)
        {
            // Maps the index to a fee, e.g. index 2 gives 50000; an index outside 0..4 keeps the
            // previous fee but still fetches.
            switch(value)
            {
                case 0:
                    this._betValue = 0;
                    break;
                case 1:
                    this._betValue = 10000;
                    break;
                case 2:
                    this._betValue = 50000;
                    break;
                case 3:
                    this._betValue = 100000;
                    break;
                case 4:
                    this._betValue = 200000;
                    break;
            }
            this.GetData();
        }

        private void OnDrStatusChanged(int value)
        {
            // E.g. index 1 gives -1 and index 4 gives 2, the same codes PokerGridRoomElement
            // labels.
            this._status = value - 2;
            this.GetData();
        }

        private void OnDrTypeChanged(int value)
        {
            this._type = value;
            this.GetData();
        }
        private void GetData()
        {
            // The filters are sent with page 1 and size 100, so paging beyond the first 100
            // sessions happens nowhere in this class.
            BDontDestroySingleton<GameManager>.Instance.Connector.GetHistoryPoker(this._betValue, this._status, this._type, 1, 100, this.MappingData);
        }

        private void NextPage()
        {
            this._curPage++;
            this.MappingDataByPage(this._curPage);
        }

        private void PrePage()
        {
            this._curPage--;
            this.MappingDataByPage(this._curPage);
        }

        private void MappingData(List<TournamentSession> listRoom)
        {
            this._listRoom = listRoom;
            this._curPage = 1;
            this.MappingDataByPage(this._curPage);
        }

        /// <summary>
        /// Unlike the history and event lists, this list uses eight rows per page, so
        /// ListRoomElement needs at least eight elements.
        /// </summary>
        private void MappingDataByPage(int page)
        {
            if (this._listRoom == null)
                return;
            this.TxtCurrentPage.text = page.ToString();
            for (var i = 0; i < 8; i++)
                this.ListRoomElement[i].gameObject.SetActive(false);
            Utils.Enable(this.BtnPre, page > 1);
            if (this._listRoom.Count <= (page - 1) * 8)
            {
                Utils.Disable(this.BtnNext);
                return;
            }
            List<TournamentSession> listPageRoom;
            // E.g. 17 sessions on page 3: 17 > 16 passes the earlier check, 17 <= 24 marks the
            // last page, and GetRange(16, 1) takes the final session.
            if (this._listRoom.Count <= page * 8)
            {
                Utils.Disable(this.BtnNext);
                listPageRoom = this._listRoom.GetRange((page - 1) * 8, this._listRoom.Count - (page - 1) * 8);
            }
            else
            {
                Utils.Enable(this.BtnNext);
                listPageRoom = this._listRoom.GetRange((page - 1) * 8, 8);
            }
            for (var i = 0; i < listPageRoom.Count; i++)
                this.ListRoomElement[i].MappingData(listPageRoom[i]);
        }
    }
}
