namespace VikingTales.Common.Dependency
{
    /// <summary>
    /// Holds the platform service; the host program sets it before it creates Game1.
    /// </summary>
    public static class Registrar
    {
        public static IPlatformService Service { get; set; }
    }
}
