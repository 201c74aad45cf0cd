/*
 * Contract for a type that takes over a WPF Frame through AcceptFrame.
 */
using System.Net.Mime;
using System.Windows.Controls;
namespace Obbera.Modules
{
    public interface IFrameAcceptor
    {
        void AcceptFrame(Frame frame);
    }
}
