using System;
using System.ComponentModel;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common
{
    public partial class Game1
    {
        /// <summary>
        /// The back key; a handler that sets Cancel keeps the game from going back further.
        /// </summary>
        public event EventHandler<CancelEventArgs> AndroidPressBack;

        internal PlayerCharInfo PlayerInfo { get; set; }

        public bool UpdateTopScore()
        {
            throw new NotImplementedException();
        }

        public void SendReport(string text)
        {
            throw new NotImplementedException();
        }
    }
}
