namespace ElnoRex.Interfaces
{
    /// <summary>
    /// interface for getting certain refrigerant infos from Measdevice
    /// </summary>
    public interface IRefrigerants
    {
        /// <summary>
        /// gets the numbers of allowed refrigerants
        /// </summary>
        int NumberOfAllowedRefrigerants { get; }

        /// <summary>
        /// tests if H2O is used
        /// </summary>
        /// <returns></returns>
        bool IsH2OUsed();

        /// <summary>
        /// tests if ammoniak is allowed
        /// </summary>
        /// <returns></returns>
        bool IsAmmoniakAllowed();

        /// <summary>
        /// gets and sets all the refrigerants on device
        /// </summary>
        byte[] Refrigerants { get; set; }
    }
}
