/*
 * On Start, shows the VIP icon for levelVip 4 or above. It sets the name through
 * AppUtils.formatUsername with 10 and the level label from GetVipName. The labels are set once and
 * are not refreshed afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
	public class SimpleProfilePlayer : MonoBehaviour
	{
		public Text lbName;

		public Text lbLevel;

		public GameObject iconVip;

		private void Start()
		{
			if (MainPlayerInfo._instance.levelVip >= 4)
			{
				iconVip.SetActive(true);
			}
			else
			{
				iconVip.SetActive(false);
			}
			lbName.text = AppUtils.formatUsername(MainPlayerInfo._instance.nickname, 10);
			lbLevel.text = AppUtils.GetVipName(MainPlayerInfo._instance.levelVip);
		}
	}
}
