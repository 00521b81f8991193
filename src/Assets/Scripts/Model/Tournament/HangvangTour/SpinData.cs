/*
 * Carries one spin's result and unpacks its delimited strings. ConvertPrizeData pairs each
 * ';'-separated prize entry with the position entry at the same index and adds the result to
 * PrizeInfos. convertSlot parses a comma-separated string into listSlot. Both methods append to
 * lists that are created with the instance and are not cleared here.
 */
using Assets.Scripts.Model.SlotTournament;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Model.Tournament.HangvangTour
{
	public class SpinData
	{
		public string Slots
		{
			get;
			set;
		}

		public int GameStatus
		{
			get;
			set;
		}

		public int GameType
		{
			get;
			set;
		}

		public string PrizesData
		{
			get;
			set;
		}

		public long PrizeValue
		{
			get;
			set;
		}

		public string PositionData
		{
			get;
			set;
		}

		public string BonusGameData
		{
			get;
			set;
		}

		public List<TourBonusGameData> BonusData
		{
			get;
			set;
		}

		public int FreeSpin
		{
			get;
			set;
		}

		public bool IsFreeSpin
		{
			get;
			set;
		}

		public int FreeSpinCount
		{
			get;
			set;
		}

		public int StartBonus
		{
			get;
			set;
		}

		public bool IsBonus
		{
			get;
			set;
		}

		public bool IsPlayBonusStep
		{
			get;
			set;
		}

		public int BonusStep
		{
			get;
			set;
		}

		public bool IsWinJackpot
		{
			get;
			set;
		}

		public long JackpotValue
		{
			get;
			set;
		}

		public long JackpotCurr
		{
			get;
			set;
		}

		public long JackpotNew
		{
			get;
			set;
		}

		public List<SpinData.PrizeInfo> PrizeInfos = new List<SpinData.PrizeInfo>();

		public List<int> listSlot = new List<int>();

		public int BonusTotalStep
		{
			get;
			set;
		}

		public DateTime CreatedTime
		{
			get;
			set;
		}

		public void ConvertPrizeData(string PrizeData, string PositionData)
		{
			// Goes on unless both strings are null or empty. A trailing ';' produces a final empty
			// entry, and the loop stops on it.
			if (!(string.IsNullOrEmpty(PrizeData) && string.IsNullOrEmpty(PositionData)))
			{
				List<string> list = new List<string>(PrizeData.Split(new char[]
				{
					';'
				}).ToList<string>());
				List<string> list2 = new List<string>(PositionData.Split(new char[]
				{
					';'
				}).ToList<string>());
				int num = 0;
				for (int i = 0; i < list.Count; i++)
				{
					SpinData.PrizeInfo prizeInfo = new SpinData.PrizeInfo();
					if (list[i] == string.Empty)
					{
						break;
					}
					// Each prize entry has the form LineID,PrizeID,PrizeValue; for example,
					// "3,7,50" gives 3, 7 and 50.
					prizeInfo.LineID = int.Parse(list[i].Split(new char[]
					{
						','
					})[0]);
					prizeInfo.PrizeID = int.Parse(list[i].Split(new char[]
					{
						','
					})[1]);
					prizeInfo.PrizeValue = int.Parse(list[i].Split(new char[]
					{
						','
					})[2]);
					// Counts the commas in the matching position entry to get the item count,
					// which is commas plus one; for example, "1,6,11" has 2 commas, giving Items
					// 1, 6 and 11.
					foreach (char c in list2[i])
					{
						if (c == ',')
						{
							num++;
						}
					}
					for (int j = 0; j < num + 1; j++)
					{
						prizeInfo.Items.Add(int.Parse(list2[i].Split(new char[]
						{
							','
						})[j]));
					}
					// Reset here so that the next entry's comma count does not include this
					// entry's commas.
					num = 0;
					this.PrizeInfos.Add(prizeInfo);
				}
			}
		}

		public void convertSlot(string slots)
		{
			try
			{
				if (!string.IsNullOrEmpty(slots))
				{
					// Parses only the first 15 values. Because the catch below is empty, a shorter
					// or malformed string leaves in listSlot whatever was parsed before the
					// failure.
					for (int i = 0; i < 15; i++)
					{
						this.listSlot.Add(int.Parse(slots.Split(new char[]
						{
							','
						})[i]));
					}
				}
			}
			catch
			{
			}
		}

		public class PrizeInfo
		{
			public int LineID;

			public int PrizeID;

			public int PrizeValue;

			public List<int> Items = new List<int>();
		}
	}
}
