/*
 * Holds the roster of character records and decides which of them are in play. The constructor
 * builds five defaults: three fighters with lives, rage and action lists, plus a Spirit and a Wolf
 * that start with zero lives, zero rage and no actions. LoadFromNode replaces the whole list with
 * the saved playerInfo elements, and SaveToNode writes one element per entry. ActivePlayers picks
 * entries by list position according to the current map level.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using VikingTales.Common.Model.Actions;

namespace VikingTales.Common.Model.Characters
{
	class PlayerInfo : IXmlPersistent
	{
		public List<PlayerCharInfo> Players { get; private set; }

		public PlayerInfo()
		{
			Players = new List<PlayerCharInfo>();

			Players.Add(new PlayerCharInfo // Default ragnar
			{
				Lives = 3,
				MaxLives = 3,
				MaxRage = 100,
				Rage = Mechanics.RageStart,
				Type = PlayerCharacterType.Ragnar,
				Actions = new[]
				{
					new ActionInfo{ActionType = typeof (ThrowAxeAction)},
					new ActionInfo{ActionType = typeof (LeapAction)},
					new ActionInfo{ActionType = typeof (ShieldPushAction)},
					new ActionInfo{ActionType = typeof (ThrowShieldAction)},
					new ActionInfo{ActionType = typeof (FrenzyAction)}
				}
			});

			Players.Add(new PlayerCharInfo
			{
				Lives = 6,
				MaxLives = 6,
				MaxRage = 100,
				Rage = Mechanics.RageStart,
				Type = PlayerCharacterType.Rolan,
				Actions = new[]
				{
					new ActionInfo{ActionType = typeof (ShieldBashAction)},
					new ActionInfo{ActionType = typeof (ThrowAxeAction)},
					new ActionInfo{ActionType = typeof (StoneSkinAction)},
					new ActionInfo{ActionType = typeof (StompAction)},
					new ActionInfo{ActionType = typeof (ShieldSwingAction)},
					new ActionInfo{ActionType = typeof (FrenzyAction)}
				}
			});

			Players.Add(new PlayerCharInfo
			{
				Lives = 2,
				MaxLives = 2,
				MaxRage = 100,
				Rage = Mechanics.RageStart,
				Type = PlayerCharacterType.Rolana,
				Actions = new[]
				{
					new ActionInfo{ActionType = typeof (HealAction)},
					new ActionInfo{ActionType = typeof (SummonWolfAction)},
					new ActionInfo{ActionType = typeof (MassHealAction)},
					new ActionInfo{ActionType = typeof (RestoreRageAction)},
					new ActionInfo{ActionType = typeof (SacrificeAction)},
					new ActionInfo{ActionType = typeof (PatienceAction)},
					new ActionInfo{ActionType = typeof (TelekinesisAction)},
					new ActionInfo{ActionType = typeof (ConsumeBombAction)}
				}
			});

			// With the default list, Spirit and Wolf sit at indices 3 and 4, so GetActivePlayers,
			// which reads only indices 0 to 2, does not return them.
			Players.Add(new PlayerCharInfo
			{
				Lives = 0,
				MaxLives = 1,
				Rage = 0,
				MaxRage = 0,
				Type = PlayerCharacterType.Spirit,
                Actions = new ActionInfo[0]
			});

			Players.Add(new PlayerCharInfo
			{
				Lives = 0,
				MaxLives = 2,
				Rage = 0,
				MaxRage = 0,
				Type = PlayerCharacterType.Wolf,
			    Actions = new ActionInfo[0]
			});
		}

		public void SaveToNode(XElement xml)
		{
			xml.Add(Players.Select(x => x.ToXml("playerInfo")));
		}

		public void LoadFromNode(XElement xml)
		{
			// The list is cleared first, so entries come back in saved order. GetActivePlayers
			// depends on that order and needs at least three entries once the level exceeds 13.
			Players.Clear();
			Players.AddRange(xml.Elements("playerInfo").Select(x => new PlayerCharInfo().Load(x)));
		}

		public IEnumerable<PlayerCharInfo> ActivePlayers
		{
			get
			{
				// Without a map model, the level is treated as 1, which yields only the first
				// entry.
				if (Game1.Instance.GameState.MapModel == null)
				{
					return GetActivePlayers(1);
				}
					
                return GetActivePlayers(Game1.Instance.GameState.MapModel.Level);
			}
		}


		public IEnumerable<PlayerCharInfo> GetActivePlayers(int level)
		{
			// The iterator runs lazily on enumeration. Levels 1 to 6 yield the first entry, 7 to
			// 13 add the second, and 14 and above add the third; for example, level 10 yields
			// Ragnar and Rolan with the default list.
			yield return Players[0];
            if (level > 6)
			     yield return Players[1];
            if (level > 13)
			     yield return Players[2];
		}
	}
}
