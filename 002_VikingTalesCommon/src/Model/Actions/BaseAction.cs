/*
 * Serves as the base for the character's actions, holding rage cost, cooldown, the unlocked flag
 * and the saved ActionInfo. Perform records the target's map, lets the subclass do the work in
 * PerformInternal, and charges cooldown and rage only when that returns a result. UpdateState
 * counts the cooldown down by one per call. Init must be given an ActionInfo before
 * LevelUp(string, int) or Activate are used, since both write into it. SaveToNode and LoadFromNode
 * persist only the remaining cooldown.
 */
using System;
using System.Collections.Generic;
using VikingTales.Common.Dependency;
using VikingTales.Common.Localization;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.Model.Actions
{
    abstract class BaseAction : IAction, IXmlPersistent
    {
        #region Implementation of IXmlPersistent

        public virtual void LoadFromNode(System.Xml.Linq.XElement xml)
        {
            // Only the remaining cooldown goes through this XML round trip; SaveToNode always
            // writes the attribute this reads.
            CoolDownRemains = xml.Attribute("cooldown").Value.To<int>();
        }

        /// <summary>
        /// The name, followed by the reasons the action can't be used now, e.g. "Throw Axe (No axe)".
        /// </summary>
        public string NameWithState
        {
            get
            {
                var reasons = string.Join(", ", UnAvaibalityReasons);
                // string.Join over no reasons gives an empty string, so an action with nothing
                // against it shows its plain name.
                return reasons.Length == 0 ? Name : Name + " (" + reasons + ")";
            }
        }

        public virtual void SaveToNode(System.Xml.Linq.XElement xml)
        {
            xml.Add(new System.Xml.Linq.XAttribute("cooldown", CoolDownRemains));
        }

        public abstract IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel);

        #endregion

        public virtual bool IsEnabled
        {
            get
            {
                // All three must hold: with RageCost 30 and Rage 25, the action is disabled even
                // when active and off cooldown.
                return IsActive && (CoolDownRemains == 0) && Self.Rage >= RageCost;
            }
        }

        #region Implementation of IAction

        public abstract bool IsTargetedAction { get; }

        public PlayerCharacterModel Self { get; set; }

        public TileModel SelfTile
        {
            get { return Self.StandOnTile; }
        }
        
        public TileModel TargetTile { get; set; }

        public CharacterModel TargetCharacter { get; set; }

        public virtual  String Name
        {
            // The resource key is built from the runtime class name, so a ThrowAxeAction looks up
            // "AbilityName_ThrowAxeAction".
            get { return LocalResources.ResourceManager.GetString("AbilityName_" + GetType().Name, Game1.Instance.CultureInfo); }
        }

        public virtual String Description
        {
            get { return LocalResources.ResourceManager.GetString("AbilityDesc_" + GetType().Name, Game1.Instance.CultureInfo); }
        }

        public virtual String DescriptionLevelUp
        {
            get { return Description; }
        }

        protected MapModel MapModel { get; private set; }


        public int CoolDown { get; protected set; }

        public int RageCost { get; protected set; }

        public int CoolDownRemains { get; protected set; }

        public bool IsActive { get; set; }

        public bool AvaibleAtStart { get; private set; }

        protected virtual IEnumerable<String> UnAvaibalityReasons { get { return new String[0]; } }

        public virtual bool RageUpgradeable
        {
            get { return false; }
        }

        public virtual int RageCostUpgraded
        {
            get { return 0; }
        }

        public virtual bool CooldownUpgradeable
        {
            get { return false; }
        }

        public virtual int CooldownUpgraded
        {
            get { return 0; }
        }

        /// <summary>
        /// IsActive starts equal to avaibleAtStart, so an action that starts locked stays inactive
        /// until Activate or Init turns it on.
        /// </summary>
        protected BaseAction(int rageCost, int coolDown, bool avaibleAtStart = true, bool doNotAdvanceState = false)
        {
            DoNotAdvanceState = doNotAdvanceState;
            RageCost = rageCost;
            CoolDown = coolDown;
            IsActive = avaibleAtStart;
            AvaibleAtStart = avaibleAtStart;
        }

        protected abstract MapEventArgs PerformInternal(TileModel tileTarget);
        
        public MapUpdateResult Perform(TileModel target)
        {
            // Stored before PerformInternal runs so the subclass can use MapModel during the
            // action.
            MapModel = target.MapModel;
            MapEventArgs result = PerformInternal(target);
            // A null result means the action did nothing, so no cooldown or rage is charged and
            // Perform also returns null.
            if (result != null)
            {
                // The extra one is used up by the first UpdateState call: with CoolDown 2 this
                // sets 3, and the action is usable again after three UpdateState calls.
                CoolDownRemains = CoolDown + 1;
                Self.Rage -= RageCost;
                // DoNotAdvanceState from the constructor is passed into the conversion of the
                // result.
                return result.ToMapUpdateResult(DoNotAdvanceState);
            }
            return null;
        }

        public void UpdateState()
        {
            // The check keeps the counter from going below zero.
            if (CoolDownRemains > 0)
            {
                CoolDownRemains--;
            }
        }

        public bool CanLevelUp
        {
            // A MaxLevel of 0, the default, means the action has no levels at all.
            get { return Level < MaxLevel && MaxLevel > 0; }
        }

        public ActionInfo ActionInfo { get; private set; }
        public bool DoNotAdvanceState { get; private set; }

        public virtual int Level
        {
            get { return 0; }
        }

        public virtual int MaxLevel
        {
            get { return 0; }
        }

        public virtual void LevelUp()
        {
        }

        /// <summary>
        /// Raises the ActionInfo value that Init derives Level from by one and reads it back.
        /// </summary>
        protected void LevelUp(string key, int value)
        {
            ActionInfo.SetValue(key, value + 1);
            Init(ActionInfo);
        }

        /// <summary>
        /// Unlocks an action that starts locked; "isActive" is kept in ActionInfo, so Init reads it
        /// back after a load.
        /// </summary>
        public void Activate()
        {
            ActionInfo.SetValue("isActive", true);
            IsActive = true;
        }

        public virtual void Init(ActionInfo actionInfo)
        {
            ActionInfo = actionInfo;
            // Actions available at start ignore any stored "isActive"; only locked ones take the
            // saved flag, defaulting to still locked.
            if (!AvaibleAtStart)
            {
                IsActive = ActionInfo.GetValue("isActive", false);
            }
        }
        #endregion
    }
}
