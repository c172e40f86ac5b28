using System;
using System.Linq;
using VikingTales.Common.Model.AI;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using VikingTales.Common.Model.Actions;

namespace VikingTales.Common.Model.Characters
{
    /// <summary>
    /// An enemy character whose MonsterType decides its starting lives, its AI controller and its
    /// Priority. Init builds the AI and binds it to this character, and both the typed constructor
    /// and LoadFromNode call it. Loading also hands the AI the map and lets it read its own state
    /// from the same XML element that SaveToNode writes. Melee, ghost and golem AIs treat tiles
    /// held by player characters as enterable.
    /// </summary>
    class AICharacterModel: CharacterModel
    {        
        public IAI AI { get; private set; }
        public MonsterType MonsterType { get; private set; }
        public int Lives { get; set; }

        /// <summary>
        /// MonsterType, Lives and AI stay unset here; AI remains null until Init runs, as
        /// LoadFromNode does.
        /// </summary>
        public AICharacterModel(MapModel mapModel)
            : base(mapModel)
        { }

        public AICharacterModel(MapModel mapModel, MonsterType monsterType)
            : this(mapModel)
        {
            MonsterType = monsterType;
            // Boss1 and Boss2 start with three lives; BossFinal and every other type start with
            // one.
            switch (monsterType)
            {
                case MonsterType.Boss1:
                    Lives = 3;
                    break;
                case MonsterType.Boss2:
                    Lives = 3;
                    break;
                default:
                    Lives = 1;
                    break;
            }
            Init();
        }

        /// <summary>
        /// Types not listed throw NotImplementedException, and Self is assigned before the AI's own
        /// Init is called.
        /// </summary>
        public void Init()
        {
            switch (MonsterType)
            {
                case MonsterType.Melee:
                    AI = new MeleeAI();
                    break;
                case MonsterType.Archer:
                    AI = new ArcherAI();
                    break;
                case MonsterType.Bomber:
                    AI = new BomberAI();
                    break;
                case MonsterType.Boss1:
                    AI = new Boss1AI();
                    break;
                case MonsterType.Mage:
                    AI = new MageAI();
                    break;
                case MonsterType.Lich:
                    AI = new LichAI();
                    break;
                case MonsterType.Ghost:
                    AI = new GhostAI();
                    break;
                case MonsterType.Golem:
                    AI = new GolemAI();
                    break;
                case MonsterType.BossFinal:
                    AI = new BossFinalAI();
                    break;
                case MonsterType.Boss2:
                    AI = new Boss2AI();
                    break;
                default:
                    throw new NotImplementedException();
            }
            AI.Self = this;
            AI.Init();
        }


        public int Priority
        {
            get
            {
                // Mage ranks -1, Melee 1, Archer 2, Bomber 3, and every other type 0.
                switch (MonsterType)
                {
                    case MonsterType.Mage:
                        return -1;
                    case MonsterType.Melee:
                        return 1;
                    case MonsterType.Archer:
                        return 2;
                    case MonsterType.Bomber:
                        return 3;
                    default:
                        return 0;
                }
            }
        }		

        /// <summary>
        /// Init replaces the AI, so setting AI.MapModel and calling AI.LoadFromNode must come after
        /// it, or the loaded state would go to a discarded instance.
        /// </summary>
        public override void  LoadFromNode(XElement xml)
        {
            base.LoadFromNode(xml);
            // A missing type or lives attribute throws here, because Value is read from the
            // attribute directly.
            MonsterType = xml.Attribute("type").Value.To<MonsterType>();  
            Lives=  xml.Attribute("lives").Value.To<int>();
            Init();
            AI.MapModel = MapModel;
            AI.LoadFromNode(xml);
        }

        public override void SaveToNode(XElement xml)
        {
            base.SaveToNode(xml);
            // Type and lives are written first, then the AI appends its own attributes to the same
            // element, matching what LoadFromNode reads back.
            xml.Add(new XAttribute("type", MonsterType), new XAttribute("lives", Lives));
            AI.SaveToNode(xml);
        }

        public override bool CanStepOnTile(TileModel tile)
        {
            // By default, any other character on the tile blocks it.
            bool isBlocked =  tile.MapModel.Characters.Any(x => x.StandOnTile == tile && x != this);

            // For these AIs, only non-player characters block a tile; objects still block through
            // the check below.
            if (AI is MeleeAI || AI is GhostAI || AI is GolemAI)
                isBlocked = tile.MapModel.Characters.Any(x => x.StandOnTile == tile && x != this && !(x is PlayerCharacterModel));
            
            bool isObject = tile.MapModel.Objects.Any(x => x.StandOnTile == tile);
            // Only free Normal or StairsDown tiles with no object on them are walkable.
            return !isBlocked && !isObject && (tile.Type == TileType.Normal || tile.Type == TileType.StairsDown);
        }

        public override void Dispose()
        {
 	        base.Dispose();
            AI.Dispose();
        }

        /// <summary>
        /// Boss1, Boss2 and BossFinal count as bosses, which maps them to
        /// CharacterType.AIBossCharacter below.
        /// </summary>
        public bool IsBoss { get { return MonsterType == MonsterType.BossFinal || MonsterType == MonsterType.Boss1 || MonsterType == MonsterType.Boss2; } }

        public CharacterType CharacterType { get { return IsBoss ? CharacterType.AIBossCharacter : CharacterType.AICharacter; } }

    }
}
