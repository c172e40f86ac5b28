/*
 * A jump that moves the active character to a free tile between 2 and LeapDistance steps away,
 * then deals with enemies lined up with the landing tile. Reach and rage cost come from the
 * action's settings, and Level follows reach. On a straight or diagonal jump, an enemy with an
 * axe-wielding leaper beside the landing tile along the jump line is killed. Without an axe, only
 * an enemy beyond the landing tile is pushed. Any such events are handed to the leap event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Actions.ItemAction;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model.Actions
{
    class LeapAction : BaseAction
    {
        public LeapAction()
            : base(20, 1, true, false)
        {
        }

        /// <summary>
        /// Reach defaults to 2 and rage cost to 20 when the settings lack them.
        /// </summary>
        public override void Init(ActionInfo actionInfo)
        {
            base.Init(actionInfo);
            LeapDistance = actionInfo.GetValue("leapDistance", 2);
            RageCost = actionInfo.GetValue("rage", 20);
        }


        public int LeapDistance { get; private set; }

        public override void LevelUp()
        {
            LevelUp("leapDistance", LeapDistance);
        }

        /// <summary>
        /// Level is derived from reach: the default reach of 2 is level 1, and MaxLevel 2 matches a
        /// reach of 3.
        /// </summary>
        public override int Level
        {
            get
            {
                return LeapDistance - 1;
            }
        }

        public override int MaxLevel
        {
            get
            {
                return 2;
            }
        }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            // Adjacent tiles are excluded, so every leap covers at least two steps, and the
            // landing tile must be one the character can step on.
            return mapModel.Tiles.Where(x => MapModel.Distance(SelfTile, x) <= LeapDistance && MapModel.Distance(SelfTile, x) >=2 && Self.CanStepOnTile(x));
        }

        public override bool IsTargetedAction
        {
            get { return true; }
        }


        protected override MapEventArgs PerformInternal(TileModel tileTo)
        {
            TileModel tileFrom = MapModel.ActiveCharacter.StandOnTile;
            TileModel tileTarget = tileTo;
            int distance = MapModel.Distance(tileTo, tileFrom);
            // Unit step along the jump: a jump of (2,0) over distance 2 gives (1,0), so the
            // checked tiles are (3,0) and (1,0) relative to the start.
            Vector2 direction = ((tileTarget.ToVector2() - tileFrom.ToVector2())) / distance;

            List<Vector2> checkList = new List<Vector2>();

            // Whole-number components mean the jump follows a line; an offset like (2,1) gives
            // fractional components, and then no neighbouring tiles are checked.
            bool isDiagonal = Math.Round(direction.X) == direction.X && Math.Round(direction.Y) == direction.Y;

            if(direction.X == 0 || direction.Y == 0 || isDiagonal)// this check that we jump in vertical, horizontal or diagonal line
            {
                checkList.Add(tileTarget.ToVector2() + direction);
                checkList.Add(tileTarget.ToVector2() - direction);
            }

            MapEventArgs pushEvents = null;
            // Reversed, so the tile leapt over (checkList[1]) is handled before the tile beyond
            // the landing (checkList[0]).
            foreach (Vector2 toVector2 in checkList.ToArray().Reverse())//check if an enemy is behind you, or in front of you
            {
                TileModel checkTile = MapModel.GetTile(toVector2);
                AICharacterModel aiCharacterModel = MapModel.AICharacters.SingleOrDefault(x => x.StandOnTile == checkTile);
                if (aiCharacterModel != null)
                {
                    if (Self.HasAxe)
                    {
                        pushEvents = MapModel.EventArgsMeleeKill(aiCharacterModel, pushEvents);
                    }
                    else if (toVector2 == checkList[0])
                    {
                        pushEvents = ShieldPushAction.PushCharOrObj(Self, aiCharacterModel, MapModel, 1, 1);                        
                    }
                }
            }
            Game1.Instance.SoundManager.PlaySound(Game1.SOUND_JUMP);
            MapEventArgs args = MapModel.EventArgsLeap(MapModel.ActiveCharacter, tileTo, pushEvents);
            return args;

        }
    }
}
