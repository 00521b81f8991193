/*
 * Sets up this slot game: Start takes the loading object from the container, calls Init, caches
 * the account, initialises the hub and fills the header balance. StartPlay shows the play view and
 * starts the background music, and OnDestroy resets the hub.
 */
using UnityEngine;
using Normelor.Slot.VuongQuocNormelor;
using Normelor.Slot.VuongQuocNormelorNew;
using UnityEngine.UI;

namespace Normelor.Slot.VuongQuocNormelorNew
{
public class VQRNewManager : SlotManager<VQRNewManager> {

	public AccountModel AccountInfo;
	public GamePlayer GamePlayer;
	public BonusGameData BonusData;

	public VQRNewHub Hub;
	public ViewManager View;
	public ViewContainer Container;
	public int RoomId = 1;

	public ISubGame CurSubGame;

	// Use this for initialization
	void Start ()
	{
		Loading = Container.Loading;
		Init();
		AccountInfo = GameManager.Instance.AccountInfo;
		SetConfigAndInitMenu();
	}

	void SetConfigAndInitMenu()
	{
		Hub.Init ();
		TopHeaderManager.Instance.ShowUpdateAccountInfo(GameManager.Instance.AccountInfo);
	}

	public void StartPlay()
	{
		View.ShowStartPlay ();
        SoundManager.Instance.Sound_Music_Bg.Play();
	}


	void OnDestroy()
	{ 
		Hub.Reset ();
	}
}
}
