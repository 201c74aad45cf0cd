using System;
using System.IO;
using System.Reflection;

namespace Obbera.Base
{
    /// <summary>
    /// The product (program) that is running; it selects the database, the licence rules and the
    /// settings pages.
    /// </summary>
    public enum ProgramType
    {
        Unknown = 0,
        EasyClimate,
        EasyKool,
        EasyHeat,
        EasyEmission,
        EnergyMonitor,
        EasyComfort,
        EasyEnergy,
        EasyZone,
        SmartZone,
        PersonalBalance,
        Net,
        Instruments,
        Service,
        Measurement,
        SmartViewer,
        ArchiveManager,
        Protocol,
        ObberaDataAnalysisv3,
        WinControl,
        InstrumentClima,
        climatic,
        climacheck,
        thermo_plus,
        Euroklappe,
        Gastrotest,
        Heizungscheck,
        PreciTest,
        TesloTest,
        mmWMO,
        Logger,
        BaWAT3,
        BaWTG3,
        BaroCAL,
        Obbera300PQS,
    }

    /// <summary>
    /// Provides the program type of the running application.
    /// </summary>
    public interface IProgramTypeProvider
    {
        ProgramType ProgramType { get; }
    }

    /// <summary>
    /// Tells the program type from the file name of the program's executable.
    /// </summary>
    public class ProgramTypeProvider : IProgramTypeProvider
    {
        private readonly ProgramType _programType;

        public ProgramTypeProvider(Assembly assembly)
        {
            _programType = assembly == null ? ProgramType.Unknown : FromFileName(assembly.Location);
        }

        public ProgramType ProgramType
        {
            get { return _programType; }
        }

        public static ProgramType FromFileName(string fileName)
        {
            switch (Path.GetFileNameWithoutExtension(fileName).ToLowerInvariant())
            {
                case "easyclimate":
                    return ProgramType.EasyClimate;
                case "easykool3":
                    return ProgramType.EasyKool;
                case "easyheat3":
                    return ProgramType.EasyHeat;
                case "easyemission3":
                    return ProgramType.EasyEmission;
                default:
                    return ProgramType.Unknown;
            }
        }
    }
}
