using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace Normelor.Slot.VuongQuocNormelorNew
{
public class PanelCustom : MonoBehaviour {
	/// <summary>
	/// Mirrors the active state only through the methods here. A SetActive call made elsewhere
	/// leaves it stale.
	/// </summary>
	public bool isShow = false;

	/// <summary>
	/// Đặt hiển thị hay ẩn, lấy tham số truyền vơ
	/// </summary>
	public void setIsShow(bool show)
	{
		this.isShow = show;
		this.gameObject.SetActive (this.isShow);
	}

	public void closeObject()
	{
		this.gameObject.SetActive (false);
		this.isShow = false;
	}

	/// <summary>
	/// Đặt hiển thị Show Hide
	/// </summary>
	public void setShowHide()
	{
		// Toggles from isShow, not from activeSelf.
		this.setIsShow (!this.isShow);
	}

	public IEnumerator ShowText(Text originalText, string targetText, float timeDelay)
	{
		yield return new WaitForSeconds(timeDelay);
		originalText.text = targetText;
	}

	/// <summary>
	/// Must be run with StartCoroutine. WaitForSeconds uses scaled time, so a zero time scale holds
	/// it.
	/// </summary>
	public IEnumerator ShowObject(GameObject obj, float time)
	{
		yield return new WaitForSeconds(time);
		obj.SetActive (true);
	}

	public IEnumerator HideObject(GameObject obj, float time)
	{
		yield return new WaitForSeconds(time);
		obj.SetActive (false);
	}
}
}
