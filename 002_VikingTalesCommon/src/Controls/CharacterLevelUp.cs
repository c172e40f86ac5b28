/*
 * Builds a level-up panel for one hero. It shows a header, the hero's icon button and a scrolling
 * list of choice rows, and most choices change the hero or the game and then raise Done. Rows sit
 * in _itemDragContainer inside a clipped container, and OnGesture slides that container up and
 * down during free drags. Rows for new abilities come from inactive actions, and upgrade rows come
 * from active actions that can level up. Five fixed rows follow them. All choices act on
 * Game1.PlayerInfo rather than on a stored hero.
 */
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
	class CharacterLevelUp : DisplayObjectContainer
	{
		/// <summary>
		/// Casts Parent, so it assumes the panel was added to a BasePopup.
		/// </summary>
		protected BasePopup Popup
		{
			get { return (BasePopup)Parent; }
		}

		public Button Button { get; private set; }

		private DisplayObjectContainer _itemDragContainer;

		/// <summary>
		/// The handlers read Game1.PlayerInfo, so it is set to this panel's hero while the rows are
		/// built and again before each choice runs, as every panel is built before the first shows.
		/// </summary>
		public CharacterLevelUp( PlayerCharInfo playerInfo )
		{
			Game1.PlayerInfo = playerInfo;
			Func<Action, Action> forHero = a => ( ) =>
			{
				Game1.PlayerInfo = playerInfo;
				a( );
			};

			// The background's height is used to centre the panel vertically.
			var back = new SpriteDisplayObject( "interface/menu_back" );
			AddChild( back );
			// The texts are not cached: LevelupPopup fades the panel in from a black overlay, and a
			// cached text would keep the colour it was first drawn in.
			Y = ( Game1.ScaledDisplayHeight - back.Height * Game1.ScreenPoint ) / 2;
			AddChild( new TextBlock( back.Width ) { Text = LocalResources.Prayer_CHOOSEYOURGIFT, TextColor = Color.White, TextHAlignment = TextHAlignment.Center, FontSize = 16, EnableCaching = false }, 0f, 8f );

			// Tapping the hero lists the abilities he already has.
			Button = new Button( playerInfo.Type.ToIconName( ) );
			Button.Click += ( s, e ) => forHero( showAbilities )( );
			AddChild( Button, 17f, 34f );
			AddChild( new TextBlock( 140 ) { Text = playerInfo.Type.ToName( ) + " " + LocalResources.Prayer_Prays, TextColor = Colors.Yellow1, FontSize = 14, EnableCaching = false }, 50f, 44f );

			// 232 is the visible list height, and OnGesture's drag limit uses the same number, so
			// change both together.
			var clip = new DisplayObjectContainer { ClipHeight = 232 };
			AddChild( clip, 17f, 80f );
			_itemDragContainer = new DisplayObjectContainer( );
			clip.AddChild( _itemDragContainer );

			// New-ability rows come first; choosing one activates the action through useAbility
			// and then raises Done.
			foreach ( var ability in newAbilities( ) )
			{
				AddItem( ability.Item1, AbilitiesView.GetAbilityImageName( ability.Item4.Action ), forHero( ( ) => useAbility( ability ) ), ability.Item3, null, null, ability.Item4.Action.Name );
			}
			// Each upgrade row levels its action up once, raises Done and is tinted with the
			// upgradeable colour.
			foreach ( var info in GetPossilbeUpgrades( ).ToArray( ) )
			{
				AddItem( LocalResources.Prayer_UPGRADE + " " + info.Action.Name, AbilitiesView.GetAbilityImageName( info.Action ), forHero( ( ) =>
				{
					levelUp( info );
					RaiseDone( );
				} ), info.Action.DescriptionLevelUp, null, null, info.Action.Name ).TextBlock.TextColor = Colors.ActionUpgradeable.ToColor( );
			}
			// The fixed rows always follow the ability rows; the decline row has no image.
			AddItem( LocalResources.Prayer_INCREASELIVES, "interface/heart_full", forHero( increase_lives_Click ), LocalResources.Prayer_IncreaseLivesDesc );
			AddItem( LocalResources.Prayer_RESTORELIVES, "interface/heart_empty", forHero( restoreLives ), LocalResources.Prayer_RestoresAllSpentLives );
			AddItem( LocalResources.Prayer_INCREASERAGE, "inventory/rune_of_rage", forHero( increase_rage_Click ), LocalResources.Prayer_IncreaseRageDesc );
			AddItem( LocalResources.Prayer_EXPANDINVENTORY, "interface/inventory_button_enabled", forHero( expand_inventory_Click ), LocalResources.Prayer_ExpandInventoryDesc );
			AddItem( LocalResources.Prayer_NOTHANKS, null, forHero( decline_Click ), LocalResources.Prayer_NoThanksDesc );
		}

		public ScrollableMenuItem AddItem( string text, string imgName, Action action, string description = null, Action onImageHold = null, Action onRemove = null, string descriptionName = null )
		{
			var item = new ScrollableMenuItem( imgName, action, description, onImageHold, onRemove, descriptionName );
			item.TextBlock.Text = text;
			// The row's position comes from the container's child count, so the n-th row (from 0)
			// sits at y = 56·n, and the fourth row lands at 168.
			_itemDragContainer.AddChild( item, 0f, 56 * _itemDragContainer.Children.Count() );

			return item;
		}

		public IEnumerable<ScrollableMenuItem> Items
		{
			get { return _itemDragContainer.Children.OfType <ScrollableMenuItem>( ).ToArray( ); }
		}


		/// <summary>
		/// _dragStart is the touch position when a drag begins, and _initialPos is where the list
		/// was at that moment.
		/// </summary>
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

			var inRect = _itemDragContainer.IsInClipRect( gesture.Position.X, gesture.Position.Y );
			if ( gesture.GestureType == GestureType.FreeDrag && !Game1.IsLocked && inRect )
			{
				if ( !_isDragging )
				{
					_dragStart = gesture.Position;
					_isDragging = true;
					_initialPos = new Vector2( _itemDragContainer.X, _itemDragContainer.Y );
				}
				// Dividing by GlobalScale turns the finger's screen movement into panel units.
				Vector2 currentPos = (gesture.Position - _dragStart) / GlobalScale;
				// Y is clamped between 0 (first row at the top) and 227 minus the content height.
				// With 560 units of rows the floor is −333; when content is shorter than 227 the
				// floor is positive, so Min keeps Y at 0 and nothing scrolls.
				_itemDragContainer.Y = Math.Min( 0, Math.Max( -_itemDragContainer.Height + 232f - 5f, _initialPos.Y + currentPos.Y ) );
			}
			else if ( gesture.GestureType == GestureType.DragComplete )
			{
				_isDragging = false;
			}
			// While a drag is active the gesture is consumed, so rows under the finger get no tap;
			// otherwise it is passed on to the children.
			args.IsHandled = _isDragging;
			if ( !args.IsHandled )
				base.OnGesture( args );
		}

		void expand_inventory_Click( )
		{
			Game1.Inventory.Capacity += 1;

			this.RaiseDone( );
		}

		private void restoreLives( )
		{
			PlayerCharInfo playerInfo = Game1.PlayerInfo;
			// At full lives it only shows a notice and does not raise Done, so the panel stays
			// open for another choice.
			if ( playerInfo.Lives == playerInfo.MaxLives )
			{
				Notification.Show( LocalResources.Text_LivesAreAtMaximum );
				return;
			}
			playerInfo.Lives = playerInfo.MaxLives;
			RaiseDone( );
		}

		void increase_lives_Click( )
		{
			PlayerCharInfo playerInfo = Game1.PlayerInfo;
			// Both values go up by one, so the new life can be used right away.
			playerInfo.MaxLives += 1;
			playerInfo.Lives += 1;
			RaiseDone( );
		}

		void increase_rage_Click( )
		{
			PlayerCharInfo playerInfo = Game1.PlayerInfo;
			// MaxRage must rise before Rage, because the Rage setter clamps to MaxRage. At 100/100
			// this gives 125/125, but the other order would leave rage at 100.
			playerInfo.MaxRage += 25;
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
			// Sets a flag on the map model to record the decline.
			Game1.GameState.MapModel.DeclinedPrayer = true;

			this.RaiseDone( );
		}

		private void showAbilities( )
		{
			PlayerCharacterType characterType = Game1.PlayerInfo.Type;
			var activeAbilities = GetActiveAbilities( );

			// Only these three hero types have a display name here.
			var heroName = new Dictionary<PlayerCharacterType, Func<string>>
			{
				{PlayerCharacterType.Ragnar, ()=>LocalResources.Ragnar},
				{PlayerCharacterType.Rolan, ()=>LocalResources.Rolan},
                {PlayerCharacterType.Rolana, ()=>LocalResources.Rolana},
			}.FindByKey( characterType );

			// A header line followed by one description line per active ability.
			string description = LocalResources.Popup_Abilities + "\n" + string.Join( "\n", activeAbilities.Select( x => x.Action.Description ) );

			DescriptionPopup.Show( heroName( ), description, Game1.PlayerInfo.Type.ToIconName( ), null, false );
		}

		/// <summary>
		/// Item1 is the row title, Item2 activates the action, Item3 is the description and Item4
		/// is the source ActionInfo.
		/// </summary>
		private List<Tuple<string, Action, string, ActionInfo, bool>> newAbilities( )
		{
			List<Tuple<string, Action, string, ActionInfo, bool>> actions = new List<Tuple<string, Action, string, ActionInfo, bool>>( );

			var missingAbilities = GetMissingAbilities( );

			foreach ( var a in missingAbilities.ToArray( ) )
			{
				actions.Add( new Tuple<string, Action, string, ActionInfo, bool>( string.Format( LocalResources.Prayer_NEW, a.Action.Name ), ( ) =>
				{
					a.Action.Activate( );

				}, a.Action.Description, a, true ) );
			}

			return actions;
		}

		private void useAbility( Tuple<string, Action, string, ActionInfo, bool> ability )
		{
			ability.Item2( );
			RaiseDone( );
		}

		private static void levelUp( ActionInfo x )
		{
			x.Action.LevelUp( );
		}
	}
}
