namespace ElnoRex.Interfaces
{
    /// <summary>
    /// 
    /// </summary>
    public interface IPassword
    {
        /// <summary>
        /// 
        /// </summary>
        string Password { get; set; }
        /// <summary>
        /// 
        /// </summary>
        bool PasswordProtection { get; set; }
    }
}
