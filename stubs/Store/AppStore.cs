// Stand-in for the app store's purchase service (no store can be reached here). It answers that
// the full version is not bought; only a test's own call to SetBoughtForTest changes that.
using System;

namespace VikingTales.Stubs.Store
{
    public class AppStore
    {
        public bool IsBought { get; private set; }

        public void CheckBought(Action<bool?> done)
        {
            done(IsBought);
        }

        /// <summary>
        /// A purchase never goes through: the answer is the current state and, unless bought, a
        /// message that says why.
        /// </summary>
        public void Buy(Action<bool, string> done)
        {
            done(IsBought, IsBought ? null : "The store is not available: the full version was not bought.");
        }

        public void RemovePurchase()
        {
            IsBought = false;
        }

        public void SetBoughtForTest()
        {
            IsBought = true;
        }
    }
}
