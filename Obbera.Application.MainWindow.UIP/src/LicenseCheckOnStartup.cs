/*
 * Runs at startup: unless a smoke test is running, it passes the view model, license config and
 * program type to LicenseManager.CheckLicense, then builds a ProgramUpdate for the same program
 * type and config and calls Check.
 */
using Obbera.Base;
using Obbera.DataAccess.Interfaces;

namespace Obbera.Application.MainWindow
{
    public  class LicenseCheckOnStartup : IStartupTask
    {
        private readonly IMainContentViewModel _viewModel;
        private readonly ILicenseRelatedConfig _reader;
        private readonly IProgramTypeProvider _programTypeProvider;

        public LicenseCheckOnStartup(IMainContentViewModel viewModel, ILicenseRelatedConfig reader, IProgramTypeProvider programTypeProvider)
        {
            _viewModel = viewModel;
            _reader = reader;
            _programTypeProvider = programTypeProvider;
        }

        public void Run()
        {
            // Returning here skips both the license prompt and the update check.
            if (SmokeTest.IsRunning)
                return;

            LicenseManager.CheckLicense(_reader, _viewModel, _programTypeProvider);

            // examine update of program
            ProgramUpdate updatePack = new ProgramUpdate(_programTypeProvider.ProgramType, _reader);
            updatePack.Check();
        }
    }
}
