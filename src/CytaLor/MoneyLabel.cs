/*
 * Every frame, rewrites both labels from MainPlayerInfo._instance's gem and GetNormelor values,
 * formatted by AppUtils.formatMoney4.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
	public class MoneyLabel : MonoBehaviour
	{
		public Text lbGem;

		public Text lbNormelor;

		private void Update()
		{
			lbGem.text = AppUtils.formatMoney4(MainPlayerInfo._instance.gem);
			lbNormelor.text = AppUtils.formatMoney4(MainPlayerInfo._instance.GetNormelor());
		}
	}
}
