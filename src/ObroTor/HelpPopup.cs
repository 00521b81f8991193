/*
 * Runs a five-page help carousel. Awake caches the page indicators, buttons and text fields,
 * precomputes one horizontal offset per page and starts on page 0. Back, next and direct page
 * buttons set checkPoint, reset the animation timer and refresh the indicators and arrows. Update
 * then slides the content toward that page's offset over about half a second. Show fills gun
 * prices, jackpot rates and fish multipliers from Fishing2ApiConfig game data.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace ObroTor
{
	public class HelpPopup : BasePopup
	{
		private const int NUM_PAGE = 5;
		private const float SPEED_CHANGE = 0.5f;
		private Button btnClose;
		private RectTransform rectTransContentScroll;
		private Button btnLeft;
		private Button btnRight;
		private Button btnPage1;
		private Button btnPage2;
		private Button btnPage3;
		private Button btnPage4;
		/// <summary>
		/// The indicator and position arrays both hold five entries, one per page; checkPoint
		/// indexes both.
		/// </summary>
		private Image[] listImgPointPage = new Image[5];
		private float[] listPositionPage = new float[5];
		private int checkPoint;
		private bool isPlay;
		private float lengthPerPage;
		private float duration;
		private float speed = 0.5f;
		private Text[] listTextMoneyGun = new Text[9];
		private Text[] listRatioGun = new Text[9];
		private Text[] listValueFish = new Text[17];
		private void CreateReference()
		{
			this.rectTransContentScroll = MiniDragonUtils.FindChildByName<RectTransform>(base.gameObject, "ImgBox/Content");
			// Each page's width is taken as one fifth of the scroll content's width.
			this.lengthPerPage = this.rectTransContentScroll.sizeDelta.x / 5f;
			for (int i = 0; i < this.listImgPointPage.Length; i++)
			{
				// The lit indicator is a child of the page button, giving paths such as
				// ImgOffPage1/ImgOnPage1.
				string name = "ImgOffPage" + (i + 1) + "/ImgOnPage" + (i + 1);
				this.listImgPointPage[i] = MiniDragonUtils.FindChildByName<Image>(base.gameObject, name);
			}
			for (int j = 0; j < this.listPositionPage.Length; j++)
			{
				// For a content width of 5000, lengthPerPage is 1000 and the offsets are -500,
				// -1500, -2500, -3500 and -4500.
				this.listPositionPage[j] = -1 * j * this.lengthPerPage - this.lengthPerPage / 2f;
			}
			this.btnClose = MiniDragonUtils.FindChildByName<Button>(base.gameObject, "BtnClose");
			this.btnClose.onClick.AddListener(new UnityAction(this.Hide));
			this.btnLeft = MiniDragonUtils.FindChildByName<Button>(base.gameObject, "BtnBack");
			this.btnLeft.onClick.AddListener(new UnityAction(this.ClickBackPage));
			this.btnRight = MiniDragonUtils.FindChildByName<Button>(base.gameObject, "BtnNext");
			this.btnRight.onClick.AddListener(new UnityAction(this.ClickNextPage));
			this.btnPage1 = MiniDragonUtils.FindChildByName<Button>(base.gameObject, "ImgOffPage1");
			this.btnPage1.onClick.AddListener(delegate
			{
				this.ClickPage(0);
			});
			this.btnPage2 = MiniDragonUtils.FindChildByName<Button>(base.gameObject, "ImgOffPage2");
			this.btnPage2.onClick.AddListener(delegate
			{
				this.ClickPage(1);
			});
			this.btnPage3 = MiniDragonUtils.FindChildByName<Button>(base.gameObject, "ImgOffPage3");
			this.btnPage3.onClick.AddListener(delegate
			{
				this.ClickPage(2);
			});
			this.btnPage4 = MiniDragonUtils.FindChildByName<Button>(base.gameObject, "ImgOffPage4");
			this.btnPage4.onClick.AddListener(delegate
			{
				this.ClickPage(3);
			});
			this.btnPage4 = MiniDragonUtils.FindChildByName<Button>(base.gameObject, "ImgOffPage5");
			this.btnPage4.onClick.AddListener(delegate
			{
				this.ClickPage(4);
			});
			// Page 2 holds nine gun rows with names starting at 1; page 1 holds seventeen fish
			// texts with names starting at 0.
			for (int k = 0; k < 9; k++)
			{
				string name = "ImgBox/Content/Page2/TextMoneyGun" + (k + 1);
				this.listTextMoneyGun[k] = MiniDragonUtils.FindChildByName<Text>(base.gameObject, name);
				name = "ImgBox/Content/Page2/TextRatioGun" + (k + 1);
				this.listRatioGun[k] = MiniDragonUtils.FindChildByName<Text>(base.gameObject, name);
			}
			for (int l = 0; l < 17; l++)
			{
				string name = "ImgBox/Content/Page1/TextFish" + l;
				this.listValueFish[l] = MiniDragonUtils.FindChildByName<Text>(base.gameObject, name);
			}
		}
		public void Awake()
		{
			this.CreateReference();
			this.Setup();
		}
		private void Update()
		{
			if (this.isPlay)
			{
				// Dividing by speed 0.5 makes duration reach 1 after about 0.5 seconds of frames,
				// which ends the animation.
				this.duration += Time.deltaTime / this.speed;
				this.SetPositionScrollByPoint(this.duration);
				if (this.duration >= 1f)
				{
					this.isPlay = false;
				}
			}
		}
		public void Show()
		{
			base.OnShow();
			// One loop covers all seventeen fish values and fills gun rows only for the first nine
			// indices. The game data lists must have at least those lengths.
			for (int i = 0; i < 17; i++)
			{
				if (i < 9)
				{
					this.listTextMoneyGun[i].text = AppUtils.formatMoney4(Fishing2ApiConfig.Instance.gameData.ListGunMoney[i]);
					// The stored rate is divided by 1000 to give a percent, so 2500 shows as
					// "2.5%".
					this.listRatioGun[i].text = Fishing2ApiConfig.Instance.gameData.JackpotTakeRatePerGun[i] / 1000f + "%";
				}
				this.listValueFish[i].text = "X" + Fishing2ApiConfig.Instance.gameData.FishMultiMoney[i];
			}
		}
		public void Hide()
		{
			Singleton<UIManager>.Instance.PopupPanel.HideHelpPopup();
		}
		private void Setup()
		{
			this.checkPoint = 0;
			// duration is 0 on first use, so the first frames animate the content onto page 0.
			this.isPlay = true;
			this.SetListCheckPoint();
			this.SetBtnImg();
		}
		private void SetPositionScrollByPoint(float value)
		{
			// Each frame interpolates from the current position with a growing t, so the motion
			// eases out. At t equal to 0.5 it covers half the remaining distance, and once t
			// reaches 1 it lands exactly on the target.
			this.rectTransContentScroll.localPosition = Vector3.Lerp(this.rectTransContentScroll.localPosition, new Vector3(this.listPositionPage[this.checkPoint], 0f, 0f), value);
		}
		private void SetListCheckPoint()
		{
			for (int i = 0; i < this.listImgPointPage.Length; i++)
			{
				if (i == this.checkPoint)
				{
					this.listImgPointPage[i].gameObject.SetActive(true);
				}
				else
				{
					this.listImgPointPage[i].gameObject.SetActive(false);
				}
			}
		}
		public void SetBtnImg()
		{
			if (this.checkPoint == 0)
			{
				this.btnLeft.gameObject.SetActive(false);
			}
			else
			{
				this.btnLeft.gameObject.SetActive(true);
			}
			// The next arrow hides on the last page and the back arrow on the first, matching the
			// bounds checks in the click handlers.
			if (this.checkPoint == this.listPositionPage.Length - 1)
			{
				this.btnRight.gameObject.SetActive(false);
			}
			else
			{
				this.btnRight.gameObject.SetActive(true);
			}
		}
		private void ClickNextPage()
		{
			if (this.checkPoint < this.listPositionPage.Length - 1)
			{
				this.checkPoint++;
				this.isPlay = true;
				this.duration = 0f;
				this.SetListCheckPoint();
				this.SetBtnImg();
			}
		}
		private void ClickBackPage()
		{
			if (this.checkPoint > 0)
			{
				this.checkPoint--;
				this.isPlay = true;
				this.duration = 0f;
				this.SetListCheckPoint();
				this.SetBtnImg();
			}
		}
		private void ClickPage(int page)
		{
			// No bounds check is done here; the callers pass only 0 through 4 from the page button
			// lambdas.
			this.checkPoint = page;
			this.isPlay = true;
			this.duration = 0f;
			this.SetListCheckPoint();
			this.SetBtnImg();
		}
	}
}
