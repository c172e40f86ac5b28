namespace VikingTales.Common.Model.AI
{
    /// <summary>
    /// Holds the chosen target of a move.
    /// </summary>
    class dummy<T>
    {
        public dummy(T target)
        {
            Target = target;
        }

        public T Target { get; private set; }
    }
}
