/*
 * Drives the offline fish board on a per-frame timer. Update keeps a small fish pool topped up,
 * counts down the timers for the jackpot, double and electric bonus fish, and ends the timed
 * target turn, reporting each event through the LogicOffline set by Setup. Setup must run before
 * the first Update, since every send goes through that reference. CheckCreateBonusFish arms any
 * bonus fish that is not already pending or alive. Outside callers move the shared fish count with
 * CheckNumberCurrentFishInBoard and UpdateCurrentFish.
 */
using UnityEngine;

namespace ObroTor
{
	public class CheckLogicOffline : Singleton<CheckLogicOffline>
	{
		/// <summary>
		/// Cap used by CheckNumberCurrentFishInBoard; the bonus-fish create and clear steps change
		/// the count without checking it.
		/// </summary>
		const int MAX_CURRENT_FISH_IN_BOARD = 79;
		const int TIME_LIVE_DOUBLE_FISH = 80;
		const int TIME_LIVE_JACKPOT_FISH = 60;

		LogicOffline logicOffline;
		/// <summary>
		/// Target turns still available. StartEventTarget spends one and CheckBonusItemTarget may
		/// add one back.
		/// </summary>
		int currentTarget = 10;
		float timeCreate;
		/// <summary>
		/// Running count of fish on the board, shared by the spawn check, the bonus fish and the
		/// outside kill and add calls.
		/// </summary>
		int currentPoolFish;
		bool isExistJackpot;
		bool isExistElectricFish;
		bool isExistDoubleFish;
		bool isCreateJackpot;
		bool isCreateDoubleFish;
		bool isCreateElectricFish;
		bool isHaveKillElectricFish;
		float timeLiveJackpotInGame;
		float timeLiveDoubleFish;

		float timeCreateJackpot;
		float timeCreateElectricFish;
		float timeCreateDoubleFish;

		bool isTurnTarget;
		float timeTurnTarget;
		bool isSendCanGamBlingDoubleMoney;

		public CheckLogicOffline Setup(LogicOffline logicOffline)
		{
			this.logicOffline = logicOffline;
			return this;
		}

		void Update()
		{
			// While fewer than 20 fish are counted, a new fish is requested on every frame. This
			// method does not raise the count itself.
			if (currentPoolFish < 20)
			{
				CreateNewTurnFish();
			}

			if (isExistJackpot)
			{
				// Each bonus fish goes through two phases: a countdown until it is created, then a
				// countdown of its lifetime.
				if (!isCreateJackpot)
				{
					timeCreateJackpot -= Time.deltaTime;
					if (timeCreateJackpot <= 0)
					{
						isCreateJackpot = true;
						CreateJackpot();
					}
				}
				else
				{
					timeLiveJackpotInGame -= Time.deltaTime;
					
					if (timeLiveJackpotInGame <= 0)
					{

						isExistJackpot = false;
						ClearJackpot(); // time live fish in game
					}
				}
			}

			if (isExistDoubleFish)
			{
				if (!isCreateDoubleFish)
				{
					timeCreateDoubleFish -= Time.deltaTime;
					if (timeCreateDoubleFish <= 0)
					{
						isCreateDoubleFish = true;
						CreateDoubleFish();
					}
				}
				else
				{
					// Sent at most once per double-fish life. The flag is reset by
					// HaveSendGamBlingDoubleMoney or when the fish is cleared.
					if (logicOffline.ReturnValueEnergyX2() >= 0.2f && !isSendCanGamBlingDoubleMoney)
					{
						logicOffline.SendCanGamBlingDoubleMoney();
						isSendCanGamBlingDoubleMoney = true;
					}
					timeLiveDoubleFish -= Time.deltaTime;

					if (timeLiveDoubleFish <= 0)
					{
						isExistDoubleFish = false;
						ClearDoubleFIsh();// time live fish in game
					}
				}
			}

			if (isExistElectricFish)
			{
				// The electric fish has no lifetime timer; it stays marked as existing until
				// ClearElectricFish is called.
				if (!isCreateElectricFish)
				{
					timeCreateElectricFish -= Time.deltaTime;
					if (timeCreateElectricFish <= 0)
					{
						CreateElectricFish();
					}
				}
			}

			if (isTurnTarget)
			{
				timeTurnTarget -= Time.deltaTime;
				if (timeTurnTarget <= 0)
				{
					isTurnTarget = false;
					logicOffline.SendEndTurnTarget();
				}
			}
		}
		
		/// <summary>
		/// Drops the LogicOffline reference first, so no later send can reach it, then destroys the
		/// host object.
		/// </summary>
		public void Destroy()
		{
			logicOffline = null;
			Destroy(gameObject);
		}

		public void CheckCreateBonusFish()
		{
			CheckCreateJackpot();
			CheckCreateDoubleFish();
			CheckCreateElectricFish();
		}

		void CheckCreateDoubleFish()
		{
			if (isExistDoubleFish)
			{
				return; // exist effect 
			}
			isExistDoubleFish = true;
			isCreateDoubleFish = false;
			// Random.Range with int arguments excludes the upper bound, so the delay is 40 to 59
			// seconds.
			timeCreateDoubleFish = Random.Range(40, TIME_LIVE_JACKPOT_FISH);
			timeLiveDoubleFish = TIME_LIVE_DOUBLE_FISH;
		}
		
		void CreateDoubleFish()
		{
			currentPoolFish++;
			logicOffline.SendCreateDoubleFish(logicOffline.CreateFishPropertiesBonus(102), TIME_LIVE_DOUBLE_FISH);
		}

		void ClearDoubleFIsh()
		{
			currentPoolFish--;
			HaveSendGamBlingDoubleMoney();
			logicOffline.SendClearDoubleFish();
		}

		public bool CheckDoubleFishInGame()
		{
			if (isCreateDoubleFish && isExistDoubleFish)
			{
				return true; // exist effect 
			}
			return false;
		}

		public void HaveSendGamBlingDoubleMoney()
		{
			isSendCanGamBlingDoubleMoney = false;
		}

        void CheckCreateJackpot()
		{
			if (isExistJackpot)
			{
				return; // exist effect 
			}
			isExistJackpot = true;
			isCreateJackpot = false;

			// Gives a whole-second delay of 60 to 79 seconds before the jackpot fish appears,
			// followed by a 60-second life.
			timeCreateJackpot = Random.Range(TIME_LIVE_JACKPOT_FISH, TIME_LIVE_DOUBLE_FISH);
			timeLiveJackpotInGame = TIME_LIVE_JACKPOT_FISH;
		}

		void CreateJackpot()
		{
			currentPoolFish++;
			logicOffline.SendCreateJackpot(logicOffline.CreateFishPropertiesBonus(1000));
		}

		void ClearJackpot()
		{
			currentPoolFish--;
			logicOffline.SendClearJackpot();
		}
		
		void CheckCreateElectricFish()
		{
			if (isExistElectricFish)
			{
				return; // exist effect 
			}
			isExistElectricFish = true;
			isCreateElectricFish = false;
			// Gives a delay of 30 to 49 seconds.
			timeCreateElectricFish = Random.Range(30, 50);
		}

		void CreateElectricFish()
		{
			currentPoolFish++;
			isCreateElectricFish = true;
			isHaveKillElectricFish = true;
			logicOffline.SendCreateElecticFish(new string[] { logicOffline.CreateFishPropertiesBonus(101) });
		}

		/// <summary>
		/// Returns true once after an electric fish is created, then false until the next one is
		/// created.
		/// </summary>
		public bool HaveKillElectricFish()
		{
			if (isHaveKillElectricFish == false)
			{
				return false;
			}
			isHaveKillElectricFish = false;

			return true;
		}
		public void ClearElectricFish()
		{
			isExistElectricFish = false;
		}

		/// <summary>
		/// Admits only as many fish as fit under the cap and returns how many were admitted. For
		/// example, with 70 counted and 15 asked for, 85 &gt; 79, so the method returns 9 and sets
		/// the count to 79.
		/// </summary>
		public int CheckNumberCurrentFishInBoard(int number)
		{
			if (currentPoolFish + number > MAX_CURRENT_FISH_IN_BOARD)
			{
				int checkingNumber = MAX_CURRENT_FISH_IN_BOARD - currentPoolFish;
				currentPoolFish = MAX_CURRENT_FISH_IN_BOARD;
				return checkingNumber;
			}
			else
			{
				currentPoolFish += number;
				return number;
			}
		}

		public void StartEventTarget()
		{
			if (isTurnTarget || currentTarget == 0)
			{
				return;
			}
			isTurnTarget = true;
			currentTarget--;
			// The turn length comes from the first entry of the shared game config.
			timeTurnTarget = Fishing2ApiConfig.Instance.gameData.TargetObjectItemInfo[0];
			logicOffline.SendStartTurnTarget();
		}

		void CreateNewTurnFish()
		{
			logicOffline.SendCreateFish(logicOffline.CreateFishProPerties());

		}

		public void UpdateCurrentFish(int numberDieFish)
		{
			currentPoolFish -= numberDieFish;
		}

		public void CheckBonusItemTarget()
		{
			// create random item take rid target 
			int bonusNumber = Random.Range(0, 100);
			if (bonusNumber < 10)
			{
				currentTarget++;
				logicOffline.SendTakeItemTarget(currentTarget);
			}
		}
	}
}
