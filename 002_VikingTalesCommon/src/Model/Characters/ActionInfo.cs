/*
 * Describes one hero action as a type plus a string key/value store, reads and writes both as XML,
 * and builds the live BaseAction from them. LoadFromNode turns the saved type name into ActionType
 * and fills Values. CreateAction then instantiates that type, sets Self, and hands this object to
 * Init, so the action reads and writes its settings through GetValue and SetValue. ActionType
 * therefore has to be set before CreateAction is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using VikingTales.Common.Model.Actions;

namespace VikingTales.Common.Model.Characters
{
    class ActionInfo : IXmlPersistent
    {
        public Type ActionType { get; set; }

        public Dictionary<string, string> Values { get; private set; }      
  
        public BaseAction Action { get; private set; }

        public ActionInfo( )
        {
            Values = new Dictionary<string, string>( );
        }

        public void SaveToNode( XElement xml )
        {
            // Stores the short type name without namespace, which is what LoadFromNode's switch
            // matches on.
            xml.SetAttributeValue( "actionType", ActionType.Name );
            var valuesElement = new XElement( "values", Values.Select( x => new XElement( "value", new XAttribute( "key", x.Key ), new XAttribute( "value", x.Value ) ) ) );
            xml.Add( valuesElement );
        }

        public void LoadFromNode( XElement xml )
        {
            var type = xml.GetAttributeValue<string>( "actionType" );
            // A name not listed here leaves ActionType as it was.
            switch (type)
            {
                case "LeapAction": ActionType = typeof( LeapAction ); break;
                case "ShieldBashAction": ActionType = typeof( ShieldBashAction ); break;
                case "ShieldPushAction": ActionType = typeof( ShieldPushAction ); break;
                case "ThrowAxeAction": ActionType = typeof( ThrowAxeAction ); break;
                case "StoneSkinAction": ActionType = typeof( StoneSkinAction ); break;
                case "FrenzyAction": ActionType = typeof( FrenzyAction ); break;
                case "StompAction": ActionType = typeof( StompAction ); break;
                // Nodes saved as either "ShieldSwing" or "ShieldSwingAction" load as the same
                // type.
                case "ShieldSwing":
                case "ShieldSwingAction": ActionType = typeof( ShieldSwingAction ); break;
                case "ThrowShieldAction": ActionType = typeof( ThrowShieldAction ); break;
                case "HealAction": ActionType = typeof( HealAction ); break;
                case "MassHealAction": ActionType = typeof( MassHealAction ); break;
                case "RestoreRageAction": ActionType = typeof( RestoreRageAction ); break;
                case "SummonWolfAction": ActionType = typeof( SummonWolfAction ); break;
                case "SacrificeAction": ActionType = typeof( SacrificeAction ); break;
                case "PatienceAction": ActionType = typeof( PatienceAction ); break;
                case "TelekinesisAction": ActionType = typeof( TelekinesisAction ); break;
                case "ConsumeBombAction": ActionType = typeof( ConsumeBombAction ); break;
            }

            // Expects a "values" child element and reads every nested "value" element under it.
            var values = xml.Element( "values" ).Descendants( "value" ).Select( x => new
                                {
                                    Key = x.GetAttributeValue<string>( "key" ),
                                    Value = x.Attribute( "value" ).Value
                                } ).ToArray( );
            foreach ( var value in values )
            {
                // Writing through the indexer means a repeated key keeps its last value, and
                // entries already present are overwritten rather than cleared.
                Values[value.Key] = value.Value;
            }
        }

        public BaseAction CreateAction( PlayerCharacterModel model )
        {
            // A new instance replaces Action on every call.
            Action = (BaseAction)Activator.CreateInstance( ActionType );
            Action.Self = model;
            Action.Init( this );

            return Action;
        }

        /// <summary>
        /// A stored key is converted from its string. A missing key has the default's text stored,
        /// so it gets saved next time: GetValue("x", 3) on an empty store saves "3" and returns 3.
        /// </summary>
        public T GetValue<T>( string key, T defaultValue )
        {
            if ( Values.ContainsKey( key ) )
            {
                return Values[key].To( defaultValue );
            }
            Values[key] = defaultValue.ToString( );
            return defaultValue;
        }

        public void SetValue( string key, object value )
        {
            Values[key] = value.ToString( );
        }

    }
}
