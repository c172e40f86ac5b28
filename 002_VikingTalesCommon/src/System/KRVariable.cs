namespace System
{
    /// <summary>
    /// An item K paired with its rank R.
    /// </summary>
    class KRVariable<TItem, TRank>
    {
        public KRVariable(TItem item, TRank rank)
        {
            K = item;
            R = rank;
        }

        public TItem K { get; private set; }
        public TRank R { get; private set; }
    }
}
