/*
 * Runs a pick-one reward popup with three pages: select, win and lose. Awake caches the child
 * objects and wires the close button. Show fills each reward button with a formatted amount,
 * enables it according to its flag, and starts the countdown. A click passes the chosen amount to
 * the caller's delegate and locks every button. The caller then switches to the win or lose page,
 * and Update closes the popup through UIManager once the countdown drops below zero while the
 * select page is active.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace ObroTor
{
	public class DoubleRewardPopup : BasePopup
	{
		private GameObject contentSelectReward;
		private GameObject contentWin;
		private GameObject contentLose;
		private Button btnClose;
		/// <summary>
		/// Both arrays come from the same ContentButton container, and Show indexes them in
		/// parallel. Button i must line up with text i, and rewardValues and checkValue need at
		/// least as many entries as there are buttons.
		/// </summary>
		private Button[] valueArrayBtn;
		private Text[] valueArrayText;
		private Text resultText;
		private Text timeText;
		private float timeCountDown;
		private STATE_DOUBLE_POPUP state;
		private UnityAction<long> selectDelegate;
		private void CreateReference()
		{
			this.contentSelectReward = transform.FindChild("PageSelect").gameObject;
			this.contentWin = transform.FindChild("PageWin").gameObject;
			this.contentLose = transform.FindChild("PageLose").gameObject;
			this.btnClose = MiniDragonUtils.FindChildByName<Button>(gameObject, "BtnClose");
			this.btnClose.onClick.AddListener(new UnityAction(this.ClickCloseHandle));
			Transform contentButton = base.transform.FindChild("PageSelect/ContentButton");
			this.valueArrayBtn = contentButton.GetComponentsInChildren<Button>();
			this.valueArrayText = contentButton.GetComponentsInChildren<Text>();
			this.resultText = MiniDragonUtils.FindChildByName<Text>(gameObject, "PageWin/ResultText");
			this.timeText = MiniDragonUtils.FindChildByName<Text>(gameObject, "PageSelect/ImgComment/TimeText");
		}
		private void Awake()
		{
			this.CreateReference();
		}
		public void Show(long[] rewardValues, bool[] checkValue, UnityAction<long> selectDelegate, int timeCountDown)
		{
			base.OnShow();
			this.state = STATE_DOUBLE_POPUP.SELECT_REWARD;
			this.timeCountDown = timeCountDown;
			// A zero countdown sets the state to NONE, so Update never ticks and the popup stays
			// open until the close button is used; the timer panel is hidden as well.
			if (timeCountDown == 0)
			{
				this.state = STATE_DOUBLE_POPUP.NONE;
				this.timeText.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				this.timeText.transform.parent.gameObject.SetActive(true);
			}
			this.contentSelectReward.SetActive(true);
			this.contentWin.SetActive(false);
			this.contentLose.SetActive(false);
			this.selectDelegate = selectDelegate;
			for (int i = 0; i < this.valueArrayBtn.Length; i++)
			{
				this.valueArrayText[i].text = AppUtils.formatMoney4(rewardValues[i]);
				// Clearing listeners first stops handlers from earlier Show calls from piling up
				// on the same button.
				this.valueArrayBtn[i].onClick.RemoveAllListeners();
				// A fresh copy per iteration makes each lambda capture its own index; the shared
				// loop variable would end at the button count.
				int index = i;
				this.valueArrayBtn[i].onClick.AddListener(delegate
				{
					this.ClickAddValue(rewardValues[index]);
				});
				this.valueArrayBtn[i].interactable = checkValue[i];
			}
		}
		public void ChangeStateWin(long money)
		{
			this.state = STATE_DOUBLE_POPUP.WIN;
			this.contentSelectReward.SetActive(false);
			this.contentWin.SetActive(true);
			this.contentLose.SetActive(false);
			// The win text shows the amount and its double, for example 1500 x2 = 3000.
			long num = money * 2L;
			this.resultText.text = AppUtils.formatMoney4(money) + " x2 = " + AppUtils.formatMoney4(num) + " vàng";
		}
		private void ClearBtn()
		{
			for (int i = 0; i < this.valueArrayBtn.Length; i++)
			{
				this.valueArrayBtn[i].interactable = false;
			}
		}
		public void ChangeStateLose()
		{
			this.state = STATE_DOUBLE_POPUP.LOSE;
			this.contentSelectReward.SetActive(false);
			this.contentWin.SetActive(false);
			this.contentLose.SetActive(true);
		}
		private void Update()
		{
			if (this.state != STATE_DOUBLE_POPUP.SELECT_REWARD)
			{
				return;
			}
			this.timeCountDown -= Time.deltaTime;
			// The cast truncates, so 2.7 seconds shows "2"; a value between -1 and 0 still shows
			// "0" on the closing frame.
			this.timeText.text = ((int)this.timeCountDown).ToString();
			if (this.timeCountDown < 0f)
			{
				this.ClickCloseHandle();
			}
		}
		private void ClickAddValue(long value)
		{
			this.selectDelegate(value);
			// The state stays SELECT_REWARD, so the countdown keeps running until ChangeStateWin
			// or ChangeStateLose is called.
			this.ClearBtn();
		}
		private void ClickCloseHandle()
		{
			Singleton<UIManager>.Instance.PopupPanel.HideDoubleRewardPopup();
		}
	}
}
