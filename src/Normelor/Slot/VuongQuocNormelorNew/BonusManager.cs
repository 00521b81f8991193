/*
 * Runs the slot's bonus round, which has two parts: a field of 30 graves where picks are matched
 * in order against a result list taken from the spin data, and a five-chest side game that some
 * picks open. StartGame builds or reuses the field, parses SpinData.GoldMinerData into
 * ListBonusData and resets the counters. Each pick reads the entry at currentTurn. Win results go
 * through SetPrizeValue_Minigame1, which advances the turn and ends the round when turnCount
 * reaches 0. Under auto-spin, a 15-second countdown settles the whole list at once, and quick play
 * does the same. StopGame adds totalPrizeValue to the displayed balance, resets the field and
 * restores the spin buttons.
 */
using Normelor.Slot.VuongQuocNormelor;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.VuongQuocNormelorNew
{
	public class BonusManager : BSingleton<BonusManager>
	{

		public GameObject BonusGameContainer;
		public GameObject PanelContent;

		public BonusItemObject PrefabBtn;

		/// <summary>
		/// Grave buttons, created once by Add_BonusItem and reused in later rounds. Every 30-step
		/// loop here assumes all of them exist, so Reset, Disable_All_Grave_Button,
		/// Enable_All_Grave_Button and StopGame need Add_BonusItem to have run first.
		/// </summary>
		BonusItemObject[] _listBonusItem = new BonusItemObject[30];

		public GameObject[] ListPosition;

		/// <summary>
		/// Running sum of the raw PrizeValue of each resolved pick, not multiplied. When a round is
		/// settled at once, it is recomputed from the whole list.
		/// </summary>
		long totalPrizeValue;
		/// <summary>
		/// Starts at SpinData.StartBonus and grows by one on each key pick. Minigame 2 divides
		/// PrizeValue by it to get the chest prize.
		/// </summary>
		int multiplier;
		/// <summary>
		/// Index into ListBonusData of the next result to reveal. It never passes totalTurn - 1, so
		/// picks beyond the list reuse the last entry.
		/// </summary>
		int currentTurn;
		int totalTurn;
		/// <summary>
		/// Picks left. It starts at 10 and drops only on win or minigame-2 results, never on key
		/// picks.
		/// </summary>
		int turnCount;

		public Text TxtTurnCount;
		public Text TxtMultiplier;
		public Text TxtTotalPrizeValue;
		public Text TxtSession;

		public List<BonusGameData> ListBonusData = new List<BonusGameData>();
		/// <summary>
		/// Grave index of the latest pick; SetPrizeValue_Minigame1 and FinishMiniGame_2 use it to
		/// show that grave's prize.
		/// </summary>
		int choseItemID_1;
		int choseItemID_2;

		public GameObject PanelMinigame_1;
		public GameObject PanelMinigame_2;
		public GameObject PopUpResult;
		public Button BtnClose;
		public Button BtnQuickPlay;

		[Header("MINIGAME  2")]
		public Text TxtGame2_Prize0;
		public Text TxtGame2_Prize1;
		public Text TxtGame2_Prize2;
		public Text TxtGame2_Prize3;
		public Text TxtGame2_Prize4;

		public Image ImgFlare0;
		public Image ImgFlare1;
		public Image ImgFlare2;
		public Image ImgFlare3;
		public Image ImgFlare4;

		public Button BtnGame2_Item0;
		public Button BtnGame2_Item1;
		public Button BtnGame2_Item2;
		public Button BtnGame2_Item3;
		public Button BtnGame2_Item4;

		public BonusType bonusType;
		float timer;

		/// <summary>
		/// Each chest button passes a fixed index from 0 to 4. The index must match the order of
		/// the TxtGame2_Prize and ImgFlare fields that PlayMinigame_2_ChoseItem fills.
		/// </summary>
		void Start()
		{
			BtnGame2_Item0.onClick.AddListener(delegate { PlayMinigame_2_ChoseItem(0); });
			BtnGame2_Item1.onClick.AddListener(delegate { PlayMinigame_2_ChoseItem(1); });
			BtnGame2_Item2.onClick.AddListener(delegate { PlayMinigame_2_ChoseItem(2); });
			BtnGame2_Item3.onClick.AddListener(delegate { PlayMinigame_2_ChoseItem(3); });
			BtnGame2_Item4.onClick.AddListener(delegate { PlayMinigame_2_ChoseItem(4); });

			BtnClose.onClick.AddListener(StopGame);
			BtnQuickPlay.onClick.AddListener(OnClickQuickPlay);
		}
		public bool isPlayMinigame_1 = false;
		public Text TxtStartNotify;
		public void StartGame()
		{
			BonusGameContainer.SetActive(true);
			SoundManager.Instance.Sound_Start_Bonus.Play();
			bonusType = BonusType.PlayOne;
			SlotManager<VQRNewManager>.Instance.Hub.PlayBonusGame(1);
			Add_BonusItem();
			// Reset runs before the auto-spin branch because it hides TxtStartNotify and sets
			// TxtSession to "#". The lines below set both again.
			Reset();
			// Under auto-spin the round becomes PlayFast. RunTime counts down 15 one-second ticks
			// and then settles every result at once, unless a pick or quick play switches the
			// round to PlayOne first.
			if (SlotManager<VQRNewManager>.Instance.GamePlayer.AutoSpin)
			{
				bonusType = BonusType.PlayFast;
				timer = 15;
				TxtStartNotify.gameObject.SetActive(true);
				StartCoroutine(RunTime());
			}
			else
			{
				TxtStartNotify.gameObject.SetActive(false);
			}
			ListBonusData.Clear();
			currentTurn = 0;
			// totalTurn is the number of parsed entries. For example, "1,215,1,500;2,210,1,0"
			// yields two entries and totalTurn 2.
			totalTurn = ConvertBonusData(SlotManager<VQRNewManager>.Instance.GamePlayer.SpinData.GoldMinerData, ListBonusData);

			turnCount = 10;
			multiplier = SlotManager<VQRNewManager>.Instance.GamePlayer.SpinData.StartBonus;
			TxtTurnCount.text = turnCount.ToString();
			TxtMultiplier.text = multiplier.ToString() + "X";
			TxtSession.text = "#" + SlotManager<VQRNewManager>.Instance.GamePlayer.SpinData.SpinID;
			totalPrizeValue = 0;
		}
		public void Reset()
		{
			PanelMinigame_1.SetActive(true);
			TxtStartNotify.gameObject.SetActive(false);
			TxtSession.text = "#";
			if (PanelMinigame_2.activeSelf)
				ResetMinigame2();
			for (int i = 0; i < 30; i++)
			{
				_listBonusItem[i].Reset();
			}
			Enable_All_Grave_Button();
		}
		public void ResetMinigame2()
		{
			TxtGame2_Prize0.text = string.Empty;
			TxtGame2_Prize1.text = string.Empty;
			TxtGame2_Prize2.text = string.Empty;
			TxtGame2_Prize3.text = string.Empty;
			TxtGame2_Prize4.text = string.Empty;
			ImgFlare0.gameObject.SetActive(false);
			ImgFlare1.gameObject.SetActive(false);
			ImgFlare2.gameObject.SetActive(false);
			ImgFlare3.gameObject.SetActive(false);
			ImgFlare4.gameObject.SetActive(false);
			BtnGame2_Item0.interactable = true;
			BtnGame2_Item1.interactable = true;
			BtnGame2_Item2.interactable = true;
			BtnGame2_Item3.interactable = true;
			BtnGame2_Item4.interactable = true;
			PanelMinigame_2.SetActive(false);
		}
		public void Add_BonusItem()
		{
			RectTransform bet = PanelContent.GetComponent<RectTransform>();
			bet.sizeDelta = new Vector2(bet.sizeDelta.x, bet.sizeDelta.y);
			// Unity's null check on item 0 means the graves are instantiated only in the first
			// round; later rounds just reveal the same 30 objects again.
			if (!_listBonusItem[0])
			{
				for (int i = 0; i < 30; i++)
				{
					_listBonusItem[i] = Instantiate(PrefabBtn);
					_listBonusItem[i].transform.SetParent(bet);
					_listBonusItem[i].transform.localScale = Vector3.one;
					// ListPosition must hold at least 30 anchors, one per grave, in the same order
					// as the ids.
					_listBonusItem[i].transform.localPosition = ListPosition[i].transform.localPosition;
					_listBonusItem[i].id = i;
					_listBonusItem[i].ImgPrize.gameObject.SetActive(false);
					_listBonusItem[i].TxtPrizeValue.text = string.Empty;
					// The listener does not capture i. Chose_BonusItem finds the clicked grave
					// through the EventSystem selection instead.
					_listBonusItem[i].GetComponent<Button>().onClick.AddListener(delegate
					{
						Chose_BonusItem();
					});
				}
			}

			StartCoroutine(ShowBonusItem());
		}
		IEnumerator ShowBonusItem()
		{
			// Waits 1.5 s, then activates one grave every 0.1 s, so the whole field is visible
			// after about 4.5 s.
			yield return new WaitForSeconds(1.5f);
			for (int i = 0; i < 30; i++)
			{
				_listBonusItem[i].gameObject.SetActive(true);
				yield return new WaitForSeconds(0.1f);
			}
		}
		public void Chose_BonusItem()
		{
			// The clicked grave is read from the EventSystem's current selection. If nothing is
			// selected, the pick is ignored.
			var gameObj = SlotManager<VQRNewManager>.Instance.EventSys.currentSelectedGameObject;
			if (!gameObj)
				return;
			var itemObj = gameObj.GetComponent<BonusItemObject>();
			choseItemID_1 = itemObj.id;
			Disable_All_Grave_Button();
			// A manual pick sets PlayOne, which ends the RunTime loop on its next check, so the
			// countdown no longer settles the round.
			bonusType = BonusType.PlayOne;
			TxtStartNotify.gameObject.SetActive(false);
			// PrizeID decides the outcome. Above 210 is a win revealed directly; from 1 to 209
			// opens minigame 2; exactly 210 is a key that raises the multiplier without spending a
			// pick. A value of 0 or below matches no branch.
			if (ListBonusData[currentTurn].PrizeID > 0)
			{
				if (ListBonusData[currentTurn].PrizeID > 210)
				{
					SoundManager.Instance.Sound_Bonus_Win.Play();
					itemObj.OpenGraveWin();
					SetPrizeValue_Minigame1();
				}
				else if (ListBonusData[currentTurn].PrizeID < 210)
				{
					SoundManager.Instance.Sound_Bonus_Bonus.Play();
					itemObj.OpenGraveBonus();
					StartCoroutine(PlayMinigame_2());
				}
				else if (ListBonusData[currentTurn].PrizeID == 210)
				{
					itemObj.OpenGraveKey();
					SoundManager.Instance.Sound_Bonus_Lose.Play();
					// The key consumes the current entry only while a later one exists. Because
					// turnCount is not changed here, the field is re-enabled unless picks had
					// already run out.
					if (currentTurn < totalTurn - 1)
					{
						currentTurn++;
						multiplier++;
						TxtMultiplier.text = multiplier.ToString() + "X";
					}

					if (turnCount == 0)
					{
						StartCoroutine(ShowPopUpResult());
					}
					else
					{
						Enable_All_Grave_Button();
					}
				}
			}
		}
		public void PlayBonusOneStep(int itemID)
		{
			SlotManager<VQRNewManager>.Instance.Hub.PlayBonusGame(itemID);
		}
		public void SetPrizeValue_Minigame1()
		{
			// The grave displays PrizeValue together with the multiplier, but the total below adds
			// only the raw PrizeValue.
			_listBonusItem[choseItemID_1].SetPrize(ListBonusData[currentTurn].PrizeValue, multiplier);

			totalPrizeValue += ListBonusData[currentTurn].PrizeValue;
			if (currentTurn < totalTurn - 1)
				currentTurn++;
			if (turnCount > 0)
				turnCount--;
			TxtTurnCount.text = turnCount.ToString();

			// At zero picks left, the field locks and ShowPopUpResult shows the result after 2 s.
			if (turnCount == 0)
			{
				Disable_All_Grave_Button();
				StartCoroutine(ShowPopUpResult());
			}
			else
			{
				Enable_All_Grave_Button();
			}

			// When this call comes through FinishMiniGame_2, this clears and hides the chest
			// panel.
			if (PanelMinigame_2.activeSelf)
				ResetMinigame2();
		}
		public void Disable_All_Grave_Button()
		{
			for (int i = 0; i < 30; i++)
			{
				_listBonusItem[i].GetComponent<Button>().interactable = false;
			}
		}
		public void Enable_All_Grave_Button()
		{
			for (int i = 0; i < 30; i++)
			{
				// Only unopened graves are re-enabled, so a revealed grave cannot be picked twice.
				if (_listBonusItem[i].isOpen == false)
					_listBonusItem[i].GetComponent<Button>().interactable = true;
			}
		}
		/// <summary>
		/// Locks the graves, waits 1 s and then shows the chest panel. The entry at currentTurn
		/// stays pending until PlayMinigame_2_ChoseItem resolves it.
		/// </summary>
		public IEnumerator PlayMinigame_2()
		{
			Disable_All_Grave_Button();
			yield return new WaitForSeconds(1f);
			PanelMinigame_2.SetActive(true);
		}
		public void PlayMinigame_2_ChoseItem(int itemID)
		{

			choseItemID_2 = itemID;
			BtnGame2_Item0.interactable = false;
			BtnGame2_Item1.interactable = false;
			BtnGame2_Item2.interactable = false;
			BtnGame2_Item3.interactable = false;
			BtnGame2_Item4.interactable = false;
			// The chest's real prize is PrizeValue divided by the current multiplier, using
			// integer division. The other chests show decoys of 10, 15 and 20 times the bet.
			long prize = ListBonusData[currentTurn].PrizeValue / multiplier;

			int bet = BSingleton<MenuManager>.Instance.BetValue;
			long prize1 = bet * 10;
			long prize2 = bet * 15;
			long prize3 = bet * 20;
			// The chosen chest shows the real prize, and where the prize equals a decoy, one
			// matching decoy slot is changed to another value. Example: bet 1000 and chest 0 with
			// prize 15000 first fill chests 1 to 4 with 10K, 15K, 15K and 20K, then chest 2 is
			// changed to 10K.
			if (choseItemID_2 == 0)
			{
				ImgFlare0.gameObject.SetActive(true);
				TxtGame2_Prize0.text = FormatString(prize);
				TxtGame2_Prize1.text = FormatString(prize1);
				TxtGame2_Prize2.text = FormatString(prize2);
				TxtGame2_Prize3.text = FormatString(prize2);
				TxtGame2_Prize4.text = FormatString(prize3);
				if (prize == prize2)
					TxtGame2_Prize2.text = FormatString(prize1);
				if (prize == prize3)
					TxtGame2_Prize4.text = FormatString(prize1);

			}
			else if (choseItemID_2 == 1)
			{
				ImgFlare1.gameObject.SetActive(true);
				TxtGame2_Prize1.text = FormatString(prize);
				TxtGame2_Prize0.text = FormatString(prize1);
				TxtGame2_Prize2.text = FormatString(prize2);
				TxtGame2_Prize3.text = FormatString(prize2);
				TxtGame2_Prize4.text = FormatString(prize3);
				if (prize == prize2)
					TxtGame2_Prize2.text = FormatString(prize1);
				if (prize == prize3)
					TxtGame2_Prize4.text = FormatString(prize1);
			}
			else if (choseItemID_2 == 2)
			{
				ImgFlare2.gameObject.SetActive(true);
				TxtGame2_Prize2.text = FormatString(prize);
				TxtGame2_Prize0.text = FormatString(prize1);
				TxtGame2_Prize1.text = FormatString(prize1);
				TxtGame2_Prize3.text = FormatString(prize2);
				TxtGame2_Prize4.text = FormatString(prize3);
				if (prize == prize1)
					TxtGame2_Prize0.text = FormatString(prize2);
				if (prize == prize3)
					TxtGame2_Prize4.text = FormatString(prize2);
			}
			else if (choseItemID_2 == 3)
			{
				ImgFlare3.gameObject.SetActive(true);
				TxtGame2_Prize3.text = FormatString(prize);
				TxtGame2_Prize0.text = FormatString(prize1);
				TxtGame2_Prize1.text = FormatString(prize1);
				TxtGame2_Prize2.text = FormatString(prize2);
				TxtGame2_Prize4.text = FormatString(prize3);
				if (prize == prize1)
					TxtGame2_Prize1.text = FormatString(prize2);
				if (prize == prize3)
					TxtGame2_Prize4.text = FormatString(prize2);
			}
			else if (choseItemID_2 == 4)
			{
				ImgFlare4.gameObject.SetActive(true);
				TxtGame2_Prize4.text = FormatString(prize);
				TxtGame2_Prize0.text = FormatString(prize1);
				TxtGame2_Prize2.text = FormatString(prize2);
				TxtGame2_Prize3.text = FormatString(prize2);
				TxtGame2_Prize1.text = FormatString(prize1);
				if (prize == prize1)
					TxtGame2_Prize0.text = FormatString(prize3);
				if (prize == prize2)
					TxtGame2_Prize2.text = FormatString(prize3);
			}
			SoundManager.Instance.Sound_Bonus_Bonus.Play();
			// After 1 s, FinishMiniGame_2 shows the grave's prize image and books the result
			// through SetPrizeValue_Minigame1, which also closes this panel.
			StartCoroutine(FinishMiniGame_2());
		}
		public IEnumerator FinishMiniGame_2()
		{
			yield return new WaitForSeconds(1f);
			_listBonusItem[choseItemID_1].ImgPrize.gameObject.SetActive(true);
			SetPrizeValue_Minigame1();
		}
		IEnumerator ShowPopUpResult()
		{
			// The 2 s wait leaves the last reveal visible. A share is started when the total
			// exceeds 500 times the bet in real play.
			yield return new WaitForSeconds(2);
			PopUpResult.SetActive(true);
			TxtTotalPrizeValue.text = Utils.NumberGroup(totalPrizeValue.ToString());
			SoundManager.Instance.Sound_Bonus_Bonus.Play();
			if (totalPrizeValue > 500 * BSingleton<MenuManager>.Instance.BetValue && MenuManager.IsPlayReal)
				StartCoroutine(GameManager.Instance.SharePhotoOnFaceBook(4, totalPrizeValue));
		}
		/// <summary>
		/// Called when the auto countdown ends: totals every entry in ListBonusData, shows the
		/// popup and closes the round after 3 s.
		/// </summary>
		void ShowPopUpResultAll()
		{
			totalPrizeValue = 0;
			for(int i = 0; i < ListBonusData.Count; i++)
			{
				totalPrizeValue += ListBonusData[i].PrizeValue;
			}
			PopUpResult.SetActive(true);
			TxtTotalPrizeValue.text = Utils.NumberGroup(totalPrizeValue.ToString());
			SoundManager.Instance.Sound_Bonus_Bonus.Play();
			if (totalPrizeValue > 500 * BSingleton<MenuManager>.Instance.BetValue && MenuManager.IsPlayReal)
				StartCoroutine(GameManager.Instance.SharePhotoOnFaceBook(4, totalPrizeValue));

			// The handle is kept so that StopGame, if the close button is pressed first, cancels
			// this delayed close instead of running twice.
			_coroutine = IECloseResult();
			StartCoroutine(_coroutine);
		}
		IEnumerator _coroutine;
		IEnumerator IECloseResult()
		{
			yield return new WaitForSeconds(3f);
			StopGame();
		}
		public void StopGame()
		{
			if (_coroutine != null)
				StopCoroutine(_coroutine);

			SlotManager<VQRNewManager>.Instance.View.CanPlayBonus = false;
			SlotManager<VQRNewManager>.Instance.OnBonusGameEnd();

			// In PlayFast the round was settled without picks, so the amount credited is the sum
			// of all entries.
			if(bonusType == BonusType.PlayFast)
			{
				totalPrizeValue = 0;
				for (int i = 0; i < ListBonusData.Count; i++)
				{
					totalPrizeValue += ListBonusData[i].PrizeValue;
				}
			}

			// In real play, the display shows the account balance plus the prize. In try play, the
			// prize is added to NormelorNumberPlayTry and that sum is displayed.
			if (MenuManager.IsPlayReal)
				TopHeaderManager.Instance.TxtNormelorNumber.SetTo(SlotManager<VQRNewManager>.Instance.AccountInfo.NormelorBalance + totalPrizeValue);
			else
			{
				BSingleton<MenuManager>.Instance.NormelorNumberPlayTry += totalPrizeValue;
				TopHeaderManager.Instance.TxtNormelorNumber.SetTo(BSingleton<MenuManager>.Instance.NormelorNumberPlayTry);
			}

			PopUpResult.SetActive(false);
			Reset();
			BonusGameContainer.SetActive(false);
			// Spin and auto-spin buttons come back only outside auto-spin and free spin. Under
			// auto-spin, the stop-auto button is shown instead.
			if (!NormalGameManager.Instance.IsAutoSpin && !SlotManager<VQRNewManager>.Instance.View.IsFreeSpin)
			{
				SlotManager<VQRNewManager>.Instance.Container.On_BtnSpin();
				SlotManager<VQRNewManager>.Instance.Container.On_BtnAutoSpin();
			}
			else if (NormalGameManager.Instance.IsAutoSpin)
			{
				SlotManager<VQRNewManager>.Instance.Container.On_BtnStopAutoSpin();
			}
		}

		/// <summary>
		/// Sums every entry and shows the popup. Setting PlayOne stops any countdown, so StopGame
		/// keeps this full total instead of recomputing it.
		/// </summary>
		public void OnClickQuickPlay()
		{
			bonusType = BonusType.PlayOne;
			TxtStartNotify.gameObject.SetActive(false);
			Disable_All_Grave_Button();
			totalPrizeValue = 0;
			for (int i = 0; i < ListBonusData.Count; i++)
			{
				totalPrizeValue += ListBonusData[i].PrizeValue;
			}
			PopUpResult.SetActive(true);
			TxtTotalPrizeValue.text = Utils.NumberGroup(totalPrizeValue.ToString());
		}
		/// <summary>
		/// Splits the string on ';' into entries of four comma-separated integers: step, prize ID,
		/// multiplier and prize value. It appends one BonusGameData per entry and returns the
		/// count. An empty string throws FormatException from int.Parse, and an entry with fewer
		/// than four fields throws IndexOutOfRangeException.
		/// </summary>
		public int ConvertBonusData(string str_goldMiner, List<BonusGameData> listBonusData)
		{
			List<string> lst = new List<string>(str_goldMiner.Split(';').ToList());
			int totalitem = 0;
			foreach (var item in lst)
			{
				BonusGameData data = new BonusGameData();
				data.Step = int.Parse(item.Split(',')[0]);
				data.PrizeID = int.Parse(item.Split(',')[1]);
				data.Multiplier = int.Parse(item.Split(',')[2]);
				data.PrizeValue = int.Parse(item.Split(',')[3]);
				listBonusData.Add(data);
				totalitem++;
			}
			return totalitem;
		}
		/// <summary>
		/// Shortens chest values. Values from 10000 to 999999 become thousands with K (15000 gives
		/// 15K), values of 1000000 and up become millions with M (2500000 gives 2.5M), and smaller
		/// values are digit-grouped.
		/// </summary>
		public string FormatString(long bet)
		{
			string extra;
			if (bet >= 10000 && bet < 1000000)
			{
				float temp = bet / 1000f;
				extra = temp.ToString() + "K";
			}
			else if (bet >= 1000000)
			{

				float temp = bet / 1000000f;
				extra = temp.ToString() + "M";
			}
			else
				extra = Utils.NumberGroup(bet.ToString());
			return extra;
		}
		/// <summary>
		/// Ticks once a second while the round stays PlayFast and settles the round through
		/// ShowPopUpResultAll when timer reaches 0. Any switch to PlayOne ends the loop at its next
		/// check.
		/// </summary>
		IEnumerator RunTime()
		{
			while (bonusType == BonusType.PlayFast)
			{
				yield return new WaitForSeconds(1);
				if (timer >= 1)
					timer--;
				if (timer <= 0)
				{
					ShowPopUpResultAll();
					break;
				}
			}
		}
		public enum BonusType
		{
			PlayOne,
			PlayFast
		}
	}
}
