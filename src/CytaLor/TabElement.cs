/*
 * OnClickTab raises OnClickEvent with this tab as its argument, and does nothing when no handler
 * is subscribed; id, isLock and content are only stored here.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CytaLor
{
	public class TabElement : MonoBehaviour
	{
		public delegate void OnClickTabDelegate(TabElement t);

		public Image tab;

		public GameObject content;

		public int id;

		public bool isLock;

		public Text tabName;

		public event OnClickTabDelegate OnClickEvent;

		public void OnClickTab()
		{
			if (OnClickEvent != null)
			{
				OnClickEvent(this);
			}
		}
	}
}
