namespace Obbera.Modules.Instrument
{
    /// <summary>
    /// Online types as IDevice.OnlineType reports them (the 570 gives 5100 plus its UI mode).
    /// </summary>
    public enum Mode
    {
        Vacuum = 5102
    }
}
