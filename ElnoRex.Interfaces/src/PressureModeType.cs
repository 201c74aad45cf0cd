namespace ElnoRex.Interfaces
{
    /// <summary>
    /// The pressure modes an instrument offers, as IDevice.PressureMode reports them:
    /// the values of PressureMode, plus Both for an instrument that measures either.
    /// </summary>
    public enum PressureModeType
    {
        Relative = 0,
        Absolut = 1,
        Both = 2
    }
}
