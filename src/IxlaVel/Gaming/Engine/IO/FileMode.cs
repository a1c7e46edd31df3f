namespace IxlaVel.Gaming.Engine.IO
{
    /// <summary>
    /// File open modes
    /// </summary>
    public enum FileMode
    {
        /// <summary>
        /// Shares its name with System.IO.FileMode, so importing both namespaces makes the name
        /// ambiguous.
        /// </summary>
        CreateOverwirte = 0,
        Append = 1,
        Open = 2
    }
}
