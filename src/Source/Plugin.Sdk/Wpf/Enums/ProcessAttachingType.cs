namespace Plugin.Sdk.Wpf.Enums
{
    /// <summary>
    /// The only value; DialogService sets an owner window just for it.
    /// </summary>
    public enum ProcessAttachingType
    {
        /// <summary>The window is owned by iikoFront's main window.</summary>
        AttachInside
    }
}
