/*
 * Runs the final boss's turn cycle on the map. Spawn turns alternate with quiet ones, and a meteor
 * strike is marked one turn and lands the next. When no strike is due, the boss throws bombs from
 * a spot diagonal to a player or walks toward one. Being hit resets the meteor cooldown and may
 * teleport the boss, and its death drops an end-of-game portal scroll. The cooldown, spawn flag
 * and warned tiles persist across turns and through the XML save/load pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Model.AI
{
    class BossFinalAI : BaseAI
    {
        /// <summary>
        /// Counts down once for each turn with no pending strike, and a meteor warning starts when
        /// it reaches zero or below.
        /// </summary>
        private int _meteorCooldown;
        private bool _spawnState;
        /// <summary>
        /// Holds tiles warned this turn that will be struck on the boss's next turn. They are the
        /// map's own tile instances, so setting State on them changes the live map.
        /// </summary>
        readonly List<TileModel> _meteorTiles = new List<TileModel>();
        readonly System.Random _random;

        /// <summary>
        /// A throw needs a landing tile 2 or 3 tiles away. It must be clear and of type Normal or
        /// StairsDown, so adjacent tiles and the thrower's own tile are rejected.
        /// </summary>
        private bool _CanThrow(TileModel tileFrom, TileModel tileTo)
        {
            if (tileFrom == tileTo) return false;
            var inRange = MapModel.Distance(tileFrom, tileTo) > 1 && MapModel.Distance(tileFrom, tileTo) <= 3;
            var landingClear = tileTo.IsClear && (tileTo.Type == TileType.Normal || tileTo.Type == TileType.StairsDown);
            return inRange && landingClear;
        }

        /// <summary>
        /// Marks meteor tiles without dealing damage. Players adjacent to a player handled earlier
        /// are skipped, so a cluster is usually aimed at through one member. For example, if A and
        /// B stand next to each other, A is chosen, B goes into checkedPlayers, and B is skipped.
        /// The strike itself is resolved in MakeMoveInternal.
        /// </summary>
        private MapEventArgs _MeteorAttack(MapModel mapModel)
        {
            var playersForRain = mapModel.PlayerCharacters.ToList();
            PlayerCharacterModel[] players = playersForRain.ToArray();
            playersForRain.Clear();
            var checkedPlayers = new List<PlayerCharacterModel>();

            foreach (var player in players)
            {
                if (!checkedPlayers.Contains(player))
                    if (!playersForRain.Contains(player))
                        playersForRain.Add(player);

                var neighbors = player.StandOnTile.Neighbors.Where(x => x.PlayerCharacter != null)
                    .Select(x => x.PlayerCharacter).ToArray();
                if (neighbors.Length > 0)
                    checkedPlayers.AddRange(neighbors);
            }

            foreach (var player in playersForRain)
            {
                // Each chosen player's own tile is struck, plus up to two distinct random
                // neighbours of type Normal or StairsDown; the loop stops early when fewer than
                // two such neighbours exist, and takes none when there is none.
                var validTiles = player.StandOnTile.Neighbors.Where(x => x.Type == TileType.Normal || x.Type == TileType.StairsDown).ToList();

                _meteorTiles.Add(player.StandOnTile);

                for (var j = 0; j < 2 && validTiles.Count > 0; j++)
                {
                    var tile = validTiles.Random();
                    if (!_meteorTiles.Contains(tile))
                        _meteorTiles.Add(tile);
                    validTiles.Remove(tile);
                    if (validTiles.Count == 0) break;
                }
            }

            _meteorTiles.ForEach(x => x.State = TileState.Warning);

            return mapModel.EventArgsTremble(Self);
        }

        /// <summary>
        /// Each call handles spawning first, then at most one of these: resolve pending meteors,
        /// start a meteor warning, throw bombs, or step along a route.
        /// </summary>
        protected override MapEventArgs MakeMoveInternal(MapModel mapModel)
        {
            var result = new MapEventArgs {Type = MapEventType.Empty};
            // Flipping the flag here makes spawns happen every other turn. A bomb throw also sets
            // it, which forces a spawn on the next turn.
            if (_spawnState)
            {
                _spawnState = false;
                var shakeSpawnArgs = mapModel.EventArgsTremble(Self);

                result.AddChild(shakeSpawnArgs);

                // Runs exactly once. The spawn tile must be a clear Normal tile with no player
                // next to it, and the new monster waits one turn before acting.
                for (var i = 0; i < 1; i++)
                {
                    var tile = mapModel.Tiles
                        .Where(x => x.Type == TileType.Normal && !x.Neighbors.Any(t => t.PlayerCharacter != null) && x.IsClear)
                        .Random();
                    var characterType = new[]
                    {
                        MonsterType.Archer,
                        MonsterType.Mage,
                        MonsterType.Lich
                    }.Random();
                    var character = new AICharacterModel(mapModel, characterType)
                    {
                        StandOnTile = tile,
                        SkipTurns = 1
                    };
                    mapModel.AICharacterAdd(character);
                    shakeSpawnArgs.AddChild(mapModel.EventArgsCreateCharacter(character));
                }

                Game1.Instance.SoundManager.PlaySound(Game1.SOUND_BOSS3_SPAWN);
                
            }
            // A turn without a spawn makes the next one a spawn turn.
            else
                _spawnState = true;

            // Tiles warned on the previous turn are struck now and the turn ends, so the cooldown
            // is not decremented on strike turns.
            if (_meteorTiles.Count > 0)
            {
                var shake = mapModel.EventArgsWorldShake();
                result.AddChild(shake);
                _meteorTiles.ForEach(x => shake.AddChild(mapModel.EventArgsMeteorFall(x)));
                // Damage and death events hang under the final meteor-fall event, so they play
                // after every meteor has landed.
                var lastArgs = shake.Children.Last();
                var occupiedTiles = _meteorTiles.Where(x => x.Character != null).ToArray();
                foreach (var tile in occupiedTiles)
                {
                    if (tile.PlayerCharacter != null)
                    {
                        lastArgs.AddChild(mapModel.EventArgsDecreasePlayerLives(tile.PlayerCharacter));
                    }
                    if (tile.AICharacter != null)
                    {
                        lastArgs.AddChild(mapModel.EventArgsDeath(tile.AICharacter));
                    }
                }
                // Resetting the tile state and clearing the list ensures the warning is resolved
                // only once.
                _meteorTiles.ForEach(x => x.State = TileState.Normal);
                _meteorTiles.Clear();

                return result;
            }

            
            // After being reset to 4, the boss strikes on its next turn. The following non-strike
            // turns count 3, 2, 1, and at 0 the next warning starts.
            _meteorCooldown--;
            if (_meteorCooldown <= 0)
            {
                _meteorCooldown = 4;
                result.AddChild(_MeteorAttack(mapModel));
                return result;
            }

            // For each player, candidate positions are tiles from which the boss could throw onto
            // a tile diagonal to that player. Each candidate lies within 3 of such a diagonal and
            // must be a tile the boss may step on. Players with no candidate are dropped.
            var targets =
                mapModel.PlayerCharacters
                    .Select(x => new TargetsWithPositions
                    {
                        Target = x,
                        Positions = mapModel.GetDiagonalTiles(x.StandOnTile)
                            .SelectMany(st => mapModel.GetNeighbors(st, 3).Where(t => _CanThrow(t, st) && Self.CanStepOnTile(t)))
                            .Distinct().ToArray()
                    })
                    .Where(x => x.Positions.Count() > 0).ToArray();
            var target = GetTargetWithRouteToPosition(targets, mapModel);
            // Scores 1 for tiles next to any AI character, so ascending order prefers bomb spots
            // that have no ally beside them.
            System.Func<TileModel, int> allyNearRank =
                tile => mapModel.AICharacters.Any(x => MapModel.Distance(x.StandOnTile, tile) == 1) ? 1 : 0;
            if (target == null)
                return result;
            var route = target.Route;
            var targetedPlayer = target.Target;
            targets.Single(x => x.Target == targetedPlayer);

            // An empty route means the boss already stands on a throwing position, so it throws
            // instead of moving.
            if (route.Count == 0)
            {
                var throwing = new MapEventArgs {Type = MapEventType.Empty};
                result.AddChild(throwing);
                _spawnState = true;

                // Up to two bomb tiles are picked, each adjacent to the targeted player and within
                // throw range of the boss.
                var tiles = mapModel
                    .GetNeighbors(Self.StandOnTile, 3)
                    .Where(x => _CanThrow(Self.StandOnTile, x))
                    .Where(x => MapModel.Distance(x, targetedPlayer.StandOnTile) == 1)
                    .Where(x => x.DistanceTo(Self.StandOnTile) > 1)
                    .OrderBy(x => allyNearRank(x))
                    .Take(2)
                    .ToArray();

                foreach (var tile in tiles)
                {
                    var bomb = new ObjectModel(mapModel)
                    {
                        ObjectType = ObjectType.Bomb,
                        StandOnTile = tile
                    };
                    mapModel.Objects.Add(bomb);
                    throwing.AddChild(mapModel.EventArgsThrowObject(Self, tile, bomb));

                }

                // The retreat step goes to an adjacent tile away from every bomb, choosing the one
                // whose nearest player is farthest.
                var move =
                    mapModel.Tiles
                        .Where(x => x.DistanceTo(Self.StandOnTile) == 1 && Self.CanStepOnTile(x))
                        .Where(
                            x =>
                                !mapModel.Objects.Any(
                                    o => o.StandOnTile.DistanceTo(x) == 1 && o.ObjectType == ObjectType.Bomb))
                        .OrderByDescending(
                            x => mapModel.PlayerCharacters.Min(c => c.StandOnTile.DistanceTo(x)))
                        .FirstOrDefault();

                if (move != null)
                {
                    // Chaining the move under the last throw makes the boss step away only after
                    // its bombs are thrown.
                    throwing.Children.Last().AddChild(mapModel.EventArgsMove(Self, move));
                }

                return result;
            }

            // Otherwise the boss walks only the first tile of the chosen route this turn.
            return mapModel.EventArgsMove(mapModel.ActiveCharacter, route[0], result);
        }

        /// <summary>
        /// The boss reports no attackable tiles; its damage comes only from meteors and bombs.
        /// </summary>
        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            yield break;
        }

        /// <summary>
        /// Setting the cooldown to 0 makes the next turn with no pending strike start a meteor
        /// warning.
        /// </summary>
        protected override MapEventArgs OnHitInternal(ref bool skipDamage)
        {
            Game1.Instance.SoundManager.PlaySound(Game1.SOUND_BOSS3_HIT);
            _meteorCooldown = 0;
        
            // Only a player within 2 tiles triggers the escape.
            var nearbyPlayer = MapModel.PlayerCharacters.FirstOrDefault(x => x.StandOnTile.DistanceTo(Self.StandOnTile) <= 2);
            if (nearbyPlayer != null)
            {
                // The destination is picked at random from the step-able tiles that WhereMaxRank
                // keeps for the largest nearest-player distance.
                var tile = MapModel.Tiles.Where(x => Self.CanStepOnTile(x))
                    .WhereMaxRank(x => MapModel.PlayerCharacters.Min(c => c.StandOnTile.DistanceTo(x)))
                    .Random();
                Self.StandOnTile = tile;
                return MapModel.EventArgsTeleportCharacter(Self, tile);
            }

            return null;
        }

        public override MapEventArgs OnDeath()
        {
            // A random clear Normal neighbour is preferred. If that pick yields null, any clear
            // Normal tile on the map is used.
            var tile = Self.StandOnTile.Neighbors.Where(x => x.IsClear && x.Type == TileType.Normal).Random() ?? 
                MapModel.Tiles.Where(x => x.IsClear && x.Type == TileType.Normal).Random();
            var portal = ItemObjectModel.Create(MapModel, ItemType.ScrollPortalEndOfGame);
            portal.StandOnTile = tile;
            MapModel.Objects.Add(portal);
            // The portal appears to leap from the boss's tile to the chosen tile.
            return MapModel.EventArgsObjectLeapAppearFromTile(portal, Self.StandOnTile, tile);
        }

        public override void LoadFromNode(XElement xml)
        {
            base.LoadFromNode(xml);
            this._spawnState = xml.GetAttributeValue<bool>("spawnState");
            this._meteorCooldown = xml.GetAttributeValue<int>("meteorCooldown");
            var tiles = xml.Element("tiles");
            if (tiles != null)
            {
                // The loaded TileModels are used only for their coordinates and are then replaced
                // by the map's existing tiles at the same X and Y. This keeps later State changes
                // on live tiles.
                var savedTiles = tiles.Elements("tile").Select(x => new TileModel(MapModel).Load(x)).ToArray();
                savedTiles = savedTiles.Select(x => MapModel.GetTile(x.X, x.Y)).ToArray();
                if (savedTiles.Length > 0)
                {
                    _meteorTiles.AddRange(savedTiles);
                }
            }
        }

        public override void SaveToNode(XElement xml)
        {
            base.SaveToNode(xml);
            // The attribute and element names must match the ones LoadFromNode reads.
            xml.Add(new XAttribute("spawnState", this._spawnState), new XAttribute("meteorCooldown", this._meteorCooldown),
                new XElement("tiles", _meteorTiles.Select(x => x.ToXml("tile"))));
        }
    }
}
