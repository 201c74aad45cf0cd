/*
 * Lists connection kinds: serial, Bluetooth, USB adapter, PCMCIA and two CAN variants.
 */
namespace Obbera.DB {
    public enum Obbera350ConnectionType {
        RS232,
        Bluetooth,
        USBSerialAdapter,
        PCMCIA,
        CANCaseXL,
        CANCaseXLFast,
    }
}
