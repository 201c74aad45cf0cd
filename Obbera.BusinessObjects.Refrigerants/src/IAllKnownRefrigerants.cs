namespace Obbera.BusinessObjects.Refrigerants
{
    /// <summary>
    /// The refrigerant catalogue kept in the database (CONFIGLONG "Refrigerants.Common/Ref1/Ref2").
    /// </summary>
    public interface IAllKnownRefrigerants
    {
        /// <summary>
        /// Names of the refrigerants in blocks Ref1 and Ref2, in stored order.
        /// </summary>
        string[] GetAllKnownRefrigerants();

        /// <summary>
        /// Imports a refrigerant update file (a ZIP) into the database; false if it is not valid.
        /// </summary>
        bool ReadRefrigerantFile(string fileName);
    }
}
