/*
 * Delegate type that maps an input element to a Point.
 */
using System.Windows;

namespace Obbera.Modules.Instrument.Soldalin.ConfigurationPages
{
    internal delegate Point GetDragDropPosition(IInputElement inputElement);
}
