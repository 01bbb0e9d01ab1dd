namespace ElvaVia
{
    /// <summary>
    /// interface iAbsMode
    /// </summary>
    public interface iAbsMode
    {
        /// <summary>
        /// Mode_Absolute
        /// </summary>
        int Mode_Absolute { get; set; }

        /// <summary>
        /// SetABSHome
        /// </summary>
        void SetABSHome();
    }
}
