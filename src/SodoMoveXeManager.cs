/*
 * Moves three carts through a rolling queue of positions with DOTween. Each step call increments
 * _step and starts a coroutine. The coroutine rotates the three cart references so the newest cart
 * slides from startPosition to firstPosition while earlier carts shift on to secondPosition and
 * endPosition. After 2 seconds the carts stop and StopMove remaps data in the SodoManager
 * singleton. MoveXeInStartGame seeds step 1, and EndGame carries the first cart on the second to
 * the end and resets _step to 0. Start must run before any of these, since it fills the references
 * from lsXe.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Model.SoDo;
using DG.Tweening;
using UnityEngine;

public class SodoMoveXeManager : MonoBehaviour
{
	public Transform startPosition;
	public Transform firstPosition;
	public Transform secondPosition;
	public Transform endPosition;
	/// <summary>
	/// Must hold at least three carts, since Start reads indices 0 to 2.
	/// </summary>
	public List<SodoXeManager> lsXe = new List<SodoXeManager>();
	private bool _isStart;
	private SodoXeManager _firstXe;
	private SodoXeManager _secondXe;
	private SodoXeManager _thirdXe;
	/// <summary>
	/// Chooses the rotation branch in MoveXeInStepgame; the start-game path sets it to 1 and
	/// EndGame sets it to 0.
	/// </summary>
	private int _step;
	/// <summary>
	/// When true, CheckDoThung reloads the first cart with _numberInDumpCart instead of running
	/// EndGame.
	/// </summary>
	private bool _isDumpCart;
	private int _numberInDumpCart;

	// Use this for initialization
	private void Start ()
	{
		_firstXe = lsXe[0];
		_secondXe = lsXe[1];
		_thirdXe = lsXe[2];
	}

	public void StartMoveXeInStepgame(SodoStepBetData data, bool isLose = false)
	{
		// Incremented before the coroutine starts so the branch test sees the new value; after the
		// start-game path sets 1, this call runs the two-cart branch.
		_step++;
		StartCoroutine(MoveXeInStepgame(data,isLose));
	}

	private IEnumerator MoveXeInStepgame(SodoStepBetData data,bool isLose = false)
	{
		// _step does not change inside the coroutine, so only one of these branches runs.
		if (_step == 1) {
			_firstXe.transform.SetParent(transform);
			_firstXe.transform.localPosition = startPosition.localPosition;
			_firstXe.transform.DOLocalMove(firstPosition.localPosition, 2f, true);
			_firstXe.InitResource(data.number);
			_firstXe.StartMove();
			yield return new WaitForSeconds(2f);
			_firstXe.Stop();
			StopMove();
		}

		// Swap: the current first cart moves on to secondPosition, and the other cart becomes the
		// new first entering from startPosition.
		if (_step == 2) {
			var tempXe = _firstXe;
			_firstXe = _secondXe;
			_secondXe = tempXe;
			_firstXe.transform.SetParent(transform);
			_firstXe.transform.localPosition = startPosition.localPosition;
			_firstXe.transform.DOLocalMove(firstPosition.localPosition, 2f, true);
			_firstXe.InitResource(data.number);
			_firstXe.StartMove();
			_secondXe.transform.DOLocalMove(secondPosition.localPosition, 2f, true);
			_secondXe.StartMove();
			yield return new WaitForSeconds(2f);
			_firstXe.Stop();
			_secondXe.Stop();
			StopMove();
		}

		// Rotate all three: the third cart is recycled as the new first, first becomes second and
		// second becomes third; A, B, C become C, A, B.
		if (_step >= 3) {
			var tempfirstXe = _firstXe;
			var tempSecondXe = _secondXe;
			var tempThirdXe = _thirdXe;
			_firstXe = tempThirdXe;
			_secondXe = tempfirstXe;
			_thirdXe = tempSecondXe;
			_firstXe.transform.SetParent(transform);
			_firstXe.transform.localPosition = startPosition.localPosition;
			_firstXe.transform.DOLocalMove(firstPosition.localPosition, 2f, true);
			_firstXe.InitResource(data.number);
			_firstXe.StartMove();
			_secondXe.transform.DOLocalMove(secondPosition.localPosition, 2f, true);
			_secondXe.StartMove();
			_thirdXe.transform.DOLocalMove(endPosition.localPosition, 2f, true);
			_thirdXe.StartMove();
			// Matches the 2-second tween duration so Stop runs once the carts have arrived.
			yield return new WaitForSeconds(2f);
			_firstXe.Stop();
			_secondXe.Stop();
			_thirdXe.Stop();
			StopMove();
		}
		// Runs after the move completes, so loss cleanup follows the carts' arrival.
		if (isLose) {
			StartEndGame(true);
		}
	}
	public void StopMove()
	{
		SodoManager.Instance.MappingDataWhenStartGame();
		SodoManager.Instance.MappingDataStepInGame(false);
	}

	public void StartDumpCart(int numberInDumpCart)
	{
		_isDumpCart = true;
		_firstXe.RemoveResource();
		_numberInDumpCart = numberInDumpCart;
	}

	public void MoveXeInStartGame(SodoGetAccount data)
	{
		var datasplit = data.numberData.Split(',');
		// Only the last comma-separated entry is used, so "3,7,12" gives 12; int.Parse throws on
		// non-numeric text.
		var number = int.Parse(datasplit[datasplit.Length - 1]);
		StartCoroutine(MoveXeInStartgame(number));
	}

	private IEnumerator MoveXeInStartgame(int number)
	{
		_firstXe.transform.SetParent(transform);
		_firstXe.transform.localPosition = startPosition.localPosition;
		_firstXe.transform.DOLocalMove(firstPosition.localPosition, 2f, true);
		_firstXe.InitResource(number);
		_firstXe.StartMove();
		yield return new WaitForSeconds(2f);
		_firstXe.Stop();
		StopMove();
		// Set rather than incremented, so the next StartMoveXeInStepgame runs the two-cart branch.
		_step = 1;
	}

	public void StartEndGame(bool islose = false)
	{
		if (islose) {
			SodoManager.Instance.ShowMessage("Bạn đã thua chúc may mắn lần sau!",5);
		}
		_isDumpCart = false;
		// Only the first two carts lose their resources; the third is left as is.
		_firstXe.RemoveResource();
		_secondXe.RemoveResource();
	}

	public void CheckDoThung()
	{
		// The second and third conditions use Unity's object-to-bool test, which is true while
		// those carts exist; _isDumpCart selects exactly one of the two blocks.
		if (_firstXe.isStop && _secondXe && _thirdXe && !_isDumpCart) {
			StartCoroutine(EndGame());
		}
		if (_firstXe.isStop && _secondXe && _thirdXe && _isDumpCart) {
			_firstXe.InitResource(_numberInDumpCart);
			StopMove();
		}
	}
	public IEnumerator EndGame()
	{
		// Parenting the first cart to the second makes it ride along as the second tweens to
		// endPosition.
		_firstXe.transform.SetParent(_secondXe.transform);
		_secondXe.transform.DOLocalMove(endPosition.localPosition, 2f, true);
		_firstXe.StartMove();
		_secondXe.StartMove();
		yield return new WaitForSeconds(2f);
		SodoManager.Instance.EndGame();
		// After this reset, the next step call increments _step to 1 and runs the single-cart
		// branch.
		_step = 0;
	}
		
	private void Update ()
	{
		
	}
}
