/*
 * Defines navigation to a module by index with an optional argument.
 */
using Systecs.Framework.Exceptions;
using Obbera.Modul;

namespace Obbera.Application.MainWindow.Interfaces
{
    public interface INavigationService
    {

        void NavigateTo(ModulIndex modulIndex, object argument = null);
    }
}
