/*
 * Lets an implementer receive a sequence of ModulInfo module descriptions.
 */
using System.Collections.Generic;

namespace Obbera.Modules.Interfaces
{
    public interface IRequiresModulMetadata
    {
        void SetModuleMetadata(IEnumerable<ModulInfo> moduleMetadata);
    }
}
