/*
 * Runs a slot game's sub-games as a chain of return points. Each Play method except PlayNormalSpin
 * pauses the running sub-game, records it on the incoming one through SetLastGame, makes the
 * incoming one current and starts it. Ending a sub-game resets it if it is still playing, makes
 * its recorded last game current again and resumes it. Loading display is passed to GameManager,
 * and message calls go to whichever IShowMessage was registered.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SlotManager<T> : MonoBehaviour , IShowMessage where T : MonoBehaviour
{		
	public GameObject Loading;
	
	//Sub Game
	protected ISubGame CurSubGame = null;
	public ISubGame NormalSpinGame = null;
	public ISubGame FreeSpinGame = null;
	public ISubGame AutoSpinGame = null;
	public ISubGame BonusGame = null;
	public ISubGame X2Game = null;
	public ISubGame CrazyGame = null;
	
	//Show messages
	private IShowMessage CurShowMessage = null;

	public EventSystem EventSys;
	public long MerchantId;
	
	/// <summary>
	/// Returns the cached instance, or else looks up a scene object of type T under a lock; this
	/// can still be null if no such object exists.
	/// </summary>
	public static T Instance
	{
		get
		{
			lock (_lock)
			{
				if (_instance == null)
				{
					_instance = (T)FindObjectOfType(typeof(T));
				}
				return _instance;
			}
		}
	}

	/// <summary>
	/// Only the first instance to wake claims the shared slot, so later copies never replace it.
	/// </summary>
	protected virtual void Awake()
	{
		if (_instance == null)
		{
			_instance = this as T;
		}
	}

	#region --------------------Singleton--------------------
	
	private static object _lock = new object();
	private static T _instance;

	public void Init()
	{
		BDontDestroySingleton<GameManager>.Instance.IsInLobby = false;
		EventSys = FindObjectOfType<EventSystem>();
		// The value is 999 when the MultiSlotManager instance tests true and 0 otherwise.
		MerchantId = BSingleton<MultiSlotManager>.Instance ? 999 : 0;
	}

	public void ShowLoading()
	{
		BDontDestroySingleton<GameManager>.Instance.ShowLoading();
	}

	public void HideLoading()
	{
		BDontDestroySingleton<GameManager>.Instance.HideLoading();
	}

	public void OnX2GameEnd() { ResumeLastGame(); }
	
	public void OnBonusGameEnd() { ResumeLastGame(); }

	public void OnCrazyGameEnd() { ResumeLastGame(); }

	#endregion
	
	public void SetNormalSpinGame(ISubGame subGame)
	{
		NormalSpinGame = subGame;
		// Assigning the normal game starts it at once, resetting any sub-game that is still
		// playing.
		PlayNormalSpin();
	}
	
	public void SetFreeSpinGame(ISubGame subGame)
	{
		FreeSpinGame = subGame;
	}

	public void SetAutoSpinGame(ISubGame subGame)
	{
		AutoSpinGame = subGame;
	}
	
	public void SetBonusGame(ISubGame subGame)
	{
		BonusGame = subGame;
	}

	public void SetX2Game(ISubGame subGame)
	{
		X2Game = subGame;
	}
	
	public void SetCrazyGame(ISubGame subGame)
	{
		CrazyGame = subGame;
	}

	#region --------------------Choose Sub Game--------------------

	public void ChooseSubGame()
	{
		CurSubGame = NormalSpinGame;
	}
	
	public void PlayBonusGame()
	{
	    PauseCurGame();
		// The bonus game must learn its return point before it becomes current, because
		// ResumeLastGame reads that value to step back.
		BonusGame.SetLastGame(CurSubGame);
	    CurSubGame = BonusGame;
	    BonusGame.PlayStart();
	}
	
	public void PlayX2Game()
	{
	    PauseCurGame();
		X2Game.SetLastGame(CurSubGame);
	    CurSubGame = X2Game;
	    X2Game.PlayStart();
	}
	
	public void PlayCrazyGame()
	{
	    PauseCurGame();
		CrazyGame.SetLastGame(CurSubGame);
		CurSubGame = CrazyGame;
	    CrazyGame.PlayStart();
	}

	public void PlayNormalSpin()
	{
		if (CurSubGame != null && CurSubGame.IsPlaying())
		{
			CurSubGame.PlayReset();
		}
		CurSubGame = NormalSpinGame;

		if(NormalSpinGame == null){
			return;
		}
		// Normal spin records itself as its last game, so a resume while it is current lands on it
		// again.
		NormalSpinGame.SetLastGame(NormalSpinGame);
	    NormalSpinGame.PlayStart();		
	}
	
	public void PlayFreeSpin()
	{
	    PauseCurGame();
		FreeSpinGame.SetLastGame(CurSubGame);
	    CurSubGame = FreeSpinGame;
	    FreeSpinGame.PlayStart();
	}
	
	public void PlayAutoSpin()
	{
	    PauseCurGame();
		AutoSpinGame.SetLastGame(CurSubGame);
	    CurSubGame = AutoSpinGame;
	    AutoSpinGame.PlayStart();
	}
	
	public void PlayCurGameOnce()
	{
		if(CurSubGame != null)
	    	CurSubGame.PlayOne();
	}
	
	public void PlayCurGameFast()
	{
	    CurSubGame.PlayFast();
	}
	
	public void CurGameLostConnect()
	{
	    CurSubGame.PlayLostConnect();
	}

	private void PauseCurGame()
	{
	    if (CurSubGame.IsPlaying())
	        CurSubGame.PlayPause();		
	}
	
	public void ResumeLastGame()
	{
	    if (CurSubGame.IsPlaying())
	        CurSubGame.PlayReset();
	    
	    // Tracing normal, then free spin, then bonus: ending bonus resumes free spin, and ending
	    // free spin resumes normal.
	    CurSubGame = CurSubGame.GetLastGame();
	    CurSubGame.PlayResume();
	}
	
	public void ResumeLastGame(ISubGame thisGame)
	{
	    if (thisGame == CurSubGame)
	    {
	        if (CurSubGame.IsPlaying())
	            CurSubGame.PlayReset();

	        CurSubGame = CurSubGame.GetLastGame();
	        CurSubGame.PlayResume();
	    }
	    else
	    {
	        // When thisGame is not current, the current game's return point is set to thisGame's
	        // own, so a later resume skips past thisGame.
	        CurSubGame.SetLastGame(thisGame.GetLastGame());
	    }
	}	

	#endregion

	#region --------------------Show messages--------------------

	/// <summary>
	/// Until a shower is set, ShowMessage, HideMessage and ClearMessage do nothing.
	/// </summary>
	public void SetShowMessage(IShowMessage shower)
	{
		CurShowMessage = shower;
	}

	public void ShowMessage(string message, float time = 3f)
	{
		if (CurShowMessage != null)
		{
			CurShowMessage.ShowMessage(message, time);
		}
	}
	
	public void HideMessage()
	{
		if (CurShowMessage != null)
		{
			CurShowMessage.HideMessage();
		}
	}

	public void ClearMessage()
	{
		if (CurShowMessage != null)
		{
			CurShowMessage.ClearMessage();
		}
	}
	#endregion
}
