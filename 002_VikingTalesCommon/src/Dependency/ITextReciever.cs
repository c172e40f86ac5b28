namespace VikingTales.Common.Dependency
{
    /// <summary>
    /// Interface, pointing to a service, that allows you to capture the start and end of editing.
    /// </summary>
    public interface ITextReciever
    {
        /// <summary>
        /// Text edited through the on-screen keyboard; the Enter and Exit calls bracket an edit.
        /// </summary>
        string Text { get; set; }
        void EnterEdit();
        void ExitEdit();
    }
}
