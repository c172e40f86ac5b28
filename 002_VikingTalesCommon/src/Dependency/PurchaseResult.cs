namespace VikingTales.Common.Dependency
{
    /// <summary>
    /// Outcome of a purchase; Message is shown to the player when the purchase fails.
    /// </summary>
    public class PurchaseResult
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
