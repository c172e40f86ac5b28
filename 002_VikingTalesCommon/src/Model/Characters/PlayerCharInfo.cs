/*
 * Holds one hero's saved state (type, lives, rage and actions) and converts it to and from XML
 * attributes plus an "actions" element of ActionInfo nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.Model.Characters
{
    class PlayerCharInfo : IXmlPersistent
    {
        public PlayerCharacterType Type { get; set; }

        public int Lives { get; set; }

        public int MaxLives { get; set; }

        public int MaxRage { get; set; }

        public IEnumerable<ActionInfo> Actions { get; set; }
        
        private int _rage;
        public int Rage
        {
            get { return _rage; }
            set
            {
                // Rage can never exceed MaxRage, which is why LoadFromNode reads maxRage before
                // rage. With MaxRage 100, setting 130 stores 100.
                _rage = System.Math.Min(MaxRage, value); 
            }
        }

        public void LoadFromNode( XElement xml )
        {
            Type = xml.Attribute( "type" ).Value.To<PlayerCharacterType>( );
            MaxRage = xml.Attribute( "maxRage" ).Value.To<int>( );
            Rage = xml.Attribute( "rage" ).Value.To<int>( );
            Lives = xml.Attribute( "lives" ).Value.To<int>( );
            MaxLives = xml.Attribute( "maxLives" ).Value.To<int>( );

            var actions = xml.Element( "actions" );
            // Without an "actions" element, Actions keeps whatever value it already had.
            if ( actions != null )
            {
                Actions = actions.Descendants( "action" ).Select( x => new ActionInfo( ).Load( x ) ).ToArray( );
            }

        }

        public void SaveToNode( XElement xml )
        {
            // Writes the same attribute names that LoadFromNode reads, and each action is saved as
            // an "action" element.
            xml.Add( new XAttribute( "type", Type ), new XAttribute( "maxRage", MaxRage ), new XAttribute( "rage", Rage ),
                new XAttribute( "lives", Lives ), new XAttribute( "maxLives", MaxLives ),
                new XElement( "actions", Actions.Select( x => x.ToXml( "action" ) ) ) );
        }
    }
}
