/*
 * Base for data blocks that subclasses read from and write to a T835Driver, with each transfer
 * reporting success as a bool.
 */
using T835UsbSer;

namespace ElnoRex.Soldalin
{
    public abstract class DeviceBaseStructure
    {
        protected DeviceBaseStructure()
        {
        }

        public abstract bool ReadFromDevice(T835Driver device);
        public abstract bool WriteToDevice(T835Driver device);

        public bool HasChanged { get; private set; }
    }
}
