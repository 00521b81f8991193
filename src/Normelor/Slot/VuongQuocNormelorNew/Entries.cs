using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.VuongQuocNormelorNew
{
    /// <summary>
    /// A row of the jackpot list; keeps the spin's data for the replay.
    /// </summary>
    public class JackPotEntry : MonoBehaviour
    {
        public Text TxtTime;
        public Text TxtRoom;
        public Text TxtUsername;
        public Text TxtJackNum;
        public Text TextPrizeValue;
        public Button ButtonDetail;

        public int Index;
        public int RoomId;
        public string SpinID;
        public string PrizeData;
        public string LineData;
        public string SlotData;

        public void Reset()
        {
            TxtTime.text = string.Empty;
            TxtRoom.text = string.Empty;
            TxtUsername.text = string.Empty;
            TxtJackNum.text = string.Empty;
            TextPrizeValue.text = string.Empty;
        }
    }

    /// <summary>
    /// A line of a jackpot's detail: the line id and what it won.
    /// </summary>
    public class JackpotDetailEntry : MonoBehaviour
    {
        public Text TxtLine;
        public Text TxtWin;

        public void Reset()
        {
            TxtLine.text = string.Empty;
            TxtWin.text = string.Empty;
        }
    }

    /// <summary>
    /// A line button of the line selection; lit with the line's active sprite.
    /// </summary>
    public class LineObject : MonoBehaviour
    {
        public Image lineImage;
        public int id;
        public bool isActive;

        public void Active()
        {
            isActive = true;
            lineImage.sprite = SelectLinesManager.Instance.ListImageLineActive[id - 1];
        }

        public void InActive()
        {
            isActive = false;
            lineImage.sprite = SelectLinesManager.Instance.ListImageLineInActive[id - 1];
        }
    }

    /// <summary>
    /// A tile of the bonus game; opened once it shows its prize.
    /// </summary>
    public class BonusItemObject : MonoBehaviour
    {
        public int id;
        public bool isOpen;
        public Image ImgPrize;
        public Text TxtPrizeValue;
        public Sprite SprGraveWin;
        public Sprite SprGraveBonus;
        public Sprite SprGraveKey;
        public Sprite SprGraveClosed;

        public void OpenGraveWin() { OpenGrave(SprGraveWin); }
        public void OpenGraveBonus() { OpenGrave(SprGraveBonus); }
        public void OpenGraveKey() { OpenGrave(SprGraveKey); }

        private void OpenGrave(Sprite sprite)
        {
            isOpen = true;
            GetComponent<Image>().sprite = sprite;
        }

        public void SetPrize(long prize, int multiplier)
        {
            isOpen = true;
            ImgPrize.gameObject.SetActive(true);
            TxtPrizeValue.text = Utils.NumberGroup(prize);
            GetComponent<Button>().interactable = false;
        }

        public void Reset()
        {
            isOpen = false;
            GetComponent<Image>().sprite = SprGraveClosed;
            ImgPrize.gameObject.SetActive(false);
            TxtPrizeValue.text = string.Empty;
            GetComponent<Button>().interactable = true;
        }
    }
}
