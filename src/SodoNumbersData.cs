/*
 * Shows a horizontally scrollable strip of number sprites, with a fill bar tracking progress out
 * of 48. InitListNumber parses a comma list and passes each value to AddNumber. AddNumber takes a
 * pooled Image from GetDaiLyObject, sets its sprite from SodoManager, and widens the content rect.
 * Reset hides the images so they can be reused rather than destroyed. The two buttons nudge the
 * content by 10 units.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SodoNumbersData : MonoBehaviour
{
	public Image sampleNumber;
	public Image imgNumbers;
	public Transform numberContend;
	private int _currentNumber;
	public Button btnMoveRight;
	public Button btnMoveLeft;
	private RectTransform _rectContend;
	private int _numberCount;
	private readonly List<Image> _lsNumber = new List<Image>();

	private void Start ()
	{
		_rectContend = numberContend.GetComponent<RectTransform>();
		btnMoveRight.onClick.AddListener(() =>
		{
			Move(false);
		});
		btnMoveLeft.onClick.AddListener(() =>
		{
			Move(true);
		});
	}

	private void Update ()
	{
	}

	private void Move(bool isMoveLeft)
	{
		// The right button passes false, which moves the content 10 units toward negative x.
		if (!isMoveLeft) {
			_rectContend.localPosition = new Vector2(_rectContend.localPosition.x - 10f,_rectContend.localPosition.y);
		} else {
			_rectContend.localPosition = new Vector2(_rectContend.localPosition.x + 10f, _rectContend.localPosition.y);
		}
	}

	public void Reset()
	{
		// Hidden images stay in _lsNumber so GetDaiLyObject can reuse them.
		for (int i = 0; i < _lsNumber.Count; i++) {
			_lsNumber[i].gameObject.SetActive(false);
		}
		_currentNumber = 0;
		imgNumbers.fillAmount = 0f;
	}

	public void InitListNumber(string lsNumber)
	{
		var arr = lsNumber.Split(',');
		for (int i = 0; i < arr.Length; i++) {
			AddNumber(int.Parse(arr[i]));
		}
	}

	public void AddNumber(int number)
	{
		var numberObject = GetDaiLyObject();
		// number is 1-based, so 1 picks sprite index 0; 0, or a value beyond the sprite list,
		// throws.
		numberObject.sprite = SodoManager.Instance.lsSpriteNumber[number - 1];
		numberObject.gameObject.SetActive(true);
		_currentNumber++;
		// For example, 12 numbers give a fill of 0.25.
		imgNumbers.fillAmount = _currentNumber / 48f;
		// The width is 12 plus 45 per number, so 3 numbers give 147.
		numberContend.GetComponent<RectTransform>().sizeDelta = new Vector2(12 + _currentNumber * 45, numberContend.GetComponent<RectTransform>().sizeDelta.y);
	}
	public Image GetDaiLyObject()
	{
		for (int i = 0; i < _lsNumber.Count; i++) {
			if (!_lsNumber[i].gameObject.activeInHierarchy) {
				return _lsNumber[i];
			}
		}
		var obj = Instantiate(sampleNumber);
		obj.transform.SetParent(numberContend);
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		// The image is returned inactive; AddNumber activates it after setting its sprite.
		obj.gameObject.SetActive(false);
		// Placing it as the first sibling puts each newly created image at the front of the layout
		// order.
		obj.transform.SetAsFirstSibling();
		_lsNumber.Add(obj);
		return obj;
	}
}
