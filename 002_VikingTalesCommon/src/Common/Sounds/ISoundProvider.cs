namespace VikingTales.Common.Common.Sounds
{
    /// <summary>
    /// Интерфейс, описывающий запускателя звуковых эффектов.
    /// </summary>
    internal interface ISoundProvider
    {
        /// <summary>
        /// Starts a sound by name and returns the handle.
        /// </summary>
        ISound PlaySound(string name);
    }
}
