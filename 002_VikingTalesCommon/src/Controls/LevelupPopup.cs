/*
 * Shows one CharacterLevelUp panel for each active player, one after another. The constructor
 * hides the base class's first child and all panels. It fades that child in over 100 ms, then
 * hides the map view, reveals the panels and fades the first panel's overlay from black to white.
 * When a panel raises Done, the next one replaces it with the same colour fade, and after the last
 * panel the popup hides and closes. Close shows the map again, clears the reward-pending flag,
 * requests an interface update and saves the game.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Linq;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Display;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Screens;

namespace VikingTales.Common.Controls
{
	class LevelupPopup : BasePopup
	{
		readonly List<CharacterLevelUp> _childs = new List<CharacterLevelUp>();

		public LevelupPopup (int oneIndex = -1)
			: base ()
		{
			Children.First().Alpha = 0;
			Priority = 3;

			var playersToShow = Game1.Instance.GameState.PlayerInfo.ActivePlayers.ToArray();

			for (var i = 0; i < playersToShow.Length; i++)
			{
				var child = new CharacterLevelUp(playersToShow[i]) {
					Scale = Game1.ScreenPoint
				};
				AddChild (child);
				// Centres each panel horizontally using its ActualWidth after scaling.
				child.X = (Game1.ScaledDisplayWidth - child.ActualWidth) / 2;
				child.OverlayColor = Color.Black;

				// Only the first panel starts visible; the rest wait for the Done event of the
				// panel before them.
				if (i > 0)
				{
					child.OverlayColor = Color.Black;
					child.Visible = false;
				}
				_childs.Add (child);

				child.Done += (s, e) => {
					// Looks up the finished panel's position to decide between showing the next
					// panel and closing.
					var idx = _childs.IndexOf (child);
					if (idx < _childs.Count - 1)
					{
						var nextChild = _childs [idx + 1];
						nextChild.Visible = true;

						child.Visible = false;
						nextChild.Visible = true;

						Game1.TweenManager.AnimateColor (Color.Black, Color.White, 1000, null, c => {
							nextChild.OverlayColor = c;
						});
					} else
					{
						Visible = false;
						Close ();
					}
				};
			}

			// Panels stay transparent until the backdrop fade finishes.
			_childs.ForEach (x => x.Alpha = 0);
			Game1.TweenManager.AnimateFloat (0, 1, 100, null, c => {
				try
				{
					Children.First().Alpha = c;
				}
				catch (Exception ex)
				{
					// Errors from the tween are reported and then rethrown.
					Game1.SendReport (ex.ToString ());
					throw;
				}
			}, () => {
				try
				{
					(Game1.ScreenManager.ActiveScreen as MapScreen).MapView.Visible = false;
					_childs.ForEach (x => x.Alpha = 1);
					Game1.TweenManager.AnimateColor (Color.Black, Color.White, 1000, null, c => {
						// Guards the case of no active players, when the list is empty.
						if (_childs.Count > 0)
							_childs [0].OverlayColor = c;
					});
				}
				catch(Exception ex)
				{
					Game1.SendReport (ex.ToString ());
					throw;
				}
			}
				);
		}

		public override void Close ()
		{
			(Game1.ScreenManager.ActiveScreen as MapScreen).MapView.Visible = true;
			// Clearing the list drops the panels the Done handlers look up by index.
			_childs.Clear ();
			Game1.Instance.GameState.MapModel.RewardPending = false;
			Game1.Instance.GameState.MapModel.InterfaceUpdatePending = true;
			// Saves after the reward flags change so they are stored.
			Game1.Instance.GameState.Save();
			base.Close ();
		}
	}
}
