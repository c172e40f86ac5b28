using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Display;
using VikingTales.Common.Localization;
using VikingTales.Common.Model.Actions;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.View.Menus;

namespace VikingTales.Common.Controls
{
	/// <summary>
	/// Level-up popup body: a vertically scrollable list of choices. Every choice handler ends by
	/// raising Done so the owner can close the popup.
	/// </summary>
	class CharacterLevelUp : DisplayObjectContainer
	{
		protected BasePopup Popup
		{
			// Only valid once this control has been added to a BasePopup; otherwise the cast
			// throws.
			get { return (BasePopup)Parent; }
		}

		public Button Button { get; private set; }

		private DisplayObjectContainer _itemDragContainer;

		public CharacterLevelUp( PlayerCharInfo playerInfo )
		{
			throw new NotImplementedException( );
		}

		public ScrollableMenuItem AddItem( string text, string imgName, Action action, string description = null, Action onImageHold = null, Action onRemove = null, string descriptionName = null )
		{
			var item = new ScrollableMenuItem( imgName, action, description, onImageHold, onRemove, descriptionName );
			item.TextBlock.Text = text;
			// Rows are stacked 56 units apart in insertion order, so the third item added sits at
			// y = 112.
			_itemDragContainer.AddChild( item, 0f, 56 * _itemDragContainer.Children.Count() );

			return item;
		}

		public IEnumerable<ScrollableMenuItem> Items
		{
			// Returns a copy, so callers can add items while enumerating it.
			get { return _itemDragContainer.Children.OfType <ScrollableMenuItem>( ).ToArray( ); }
		}


		private bool _isDragging;
		private Vector2 _dragStart, _initialPos;
		public event EventHandler Done;

		protected void RaiseDone( )
		{
			if ( Done != null )
				Done( this, EventArgs.Empty );
		}

		public override void OnGesture( TouchGestureArgs args )
		{
			var gesture = args.Gesture;
			if ( args.IsHandled )
				return;

			// Drags only scroll the list when they fall inside its visible clip area.
			var inRect = _itemDragContainer.IsInClipRect( gesture.Position.X, gesture.Position.Y );
			if ( gesture.GestureType == GestureType.FreeDrag && !Game1.IsLocked && inRect )
			{
				if ( !_isDragging )
				{
					// The start point and the container position are captured once per drag, so
					// every later frame is measured from the same origin.
					_dragStart = gesture.Position;
					_isDragging = true;
					_initialPos = new Vector2( _itemDragContainer.X, _itemDragContainer.Y );
				}
				// Divided by GlobalScale so finger movement in screen pixels maps to local units.
				Vector2 currentPos = (gesture.Position - _dragStart) / GlobalScale;
				// Clamped so the list can't move below its top (0) or past its bottom. With a
				// 232-unit view and a 5-unit margin, a 500-unit list stops at -273.
				_itemDragContainer.Y = Math.Min( 0, Math.Max( -_itemDragContainer.Height + 232f - 5f, _initialPos.Y + currentPos.Y ) );
			}
			else if ( gesture.GestureType == GestureType.DragComplete )
			{
				_isDragging = false;
			}
			// The gesture is consumed only while a drag is in progress, so taps still reach the
			// items.
			args.IsHandled = _isDragging;
			if ( !args.IsHandled )
				base.OnGesture( args );
		}

		void double_lives_Click( )
		{
			// This choice raises inventory capacity by one slot.
			Game1.Inventory.Capacity += 1;

			this.RaiseDone( );
		}

		private void useAbilities( )
		{
			PlayerCharInfo playerInfo = Game1.PlayerInfo;
			// When lives are already full, the choice is refused and the popup stays open, because
			// Done is not raised.
			if ( playerInfo.Lives == playerInfo.MaxLives )
			{
				Notification.Show( LocalResources.Text_LivesAreAtMaximum );
				return;
			}
			playerInfo.Lives = playerInfo.MaxLives;
			RaiseDone( );
		}

		void double_lives_Click1( )
		{
			PlayerCharInfo playerInfo = Game1.PlayerInfo;
			playerInfo.MaxLives += 1;
			// Current lives rise together with the maximum, so the player gains a usable life as
			// well as the room for it.
			playerInfo.Lives += 1;
			RaiseDone( );
		}

		void double_rage_Click( )
		{
			PlayerCharInfo playerInfo = Game1.PlayerInfo;
			playerInfo.MaxRage += 25;
			// MaxRage must be raised before Rage, because the Rage setter clamps to MaxRage.
			playerInfo.Rage += 25;
			RaiseDone( );
		}

		private IEnumerable<ActionInfo> GetActiveAbilities( )
		{
			return Game1.PlayerInfo.Actions.Where( x => x.Action.IsActive );
		}
		private IEnumerable<ActionInfo> GetMissingAbilities( )
		{
			return Game1.PlayerInfo.Actions.Where( x => !x.Action.IsActive );
		}
		private IEnumerable<ActionInfo> GetPossilbeUpgrades( )
		{
			return Game1.PlayerInfo.Actions.Where( x => x.Action.CanLevelUp && x.Action.IsActive );
		}

		void decline_Click( )
		{
			Game1.GameState.MapModel.DeclinedPrayer = true;

			this.RaiseDone( );
		}

		private void getAbilities( )
		{
			PlayerCharacterType characterType = Game1.PlayerInfo.Type;
			var missingAbilities = GetActiveAbilities( );

			var characterAction = new Dictionary<PlayerCharacterType, Func<string>>
			{
				{PlayerCharacterType.Ragnar, ()=>LocalResources.Ragnar},
				{PlayerCharacterType.Rolan, ()=>LocalResources.Rolan},
                {PlayerCharacterType.Rolana, ()=>LocalResources.Rolana},
			}.FindByKey( characterType );

			string description = LocalResources.Popup_Abilities + "\n" + string.Join( "\n", missingAbilities.Select( x => x.Action.Description ) );

			DescriptionPopup.Show( characterAction( ), description, Game1.PlayerInfo.Type.ToIconName( ), null, false );
		}

		private List<Tuple<string, Action, string, ActionInfo, bool>> hasAbilities( )
		{
			List<Tuple<string, Action, string, ActionInfo, bool>> actions = new List<Tuple<string, Action, string, ActionInfo, bool>>( );

			var missingAbilities = GetMissingAbilities( );

			foreach ( var x in missingAbilities.ToArray( ) )
			{
				// Copied to a local so each closure activates its own ability rather than a shared
				// loop variable.
				var a = x;
				actions.Add( new Tuple<string, Action, string, ActionInfo, bool>( string.Format( LocalResources.Prayer_NEW, a.Action.Name ), ( ) =>
				{
					a.Action.Activate( );

				}, a.Action.Description, a, true ) );
			}

			return actions;
		}

		private void useAbility( Tuple<string, Action, string, ActionInfo, bool> ability )
		{
			// The choice's action runs before Done is raised, so listeners see the updated state.
			ability.Item2( );
			RaiseDone( );
		}

		private static void levelUp( ActionInfo x )
		{
			x.Action.LevelUp( );
		}
	}
}
