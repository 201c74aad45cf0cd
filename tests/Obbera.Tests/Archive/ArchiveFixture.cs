using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive;
using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.DA.Serialization;

namespace Obbera.Tests.Archive
{
    /// <summary>
    /// The PC archive as the program joins it: 034's layout through 017's adapter, the BL tree,
    /// stored by 026's file store in a temp file.
    /// </summary>
    public sealed class ArchiveFixture : IDisposable
    {
        private static Assembly s_presentationCoreShell;

        static ArchiveFixture()
        {
            // Mono has no PresentationCore: the BL's localizer interfaces name BitmapImage and
            // DrawingImage in their signatures, so empty types of these names are supplied for
            // loading; no image is ever made.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                if (!e.Name.StartsWith("PresentationCore,"))
                    return null;
                if (s_presentationCoreShell == null)
                {
                    var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("PresentationCore"), AssemblyBuilderAccess.Run);
                    var module = assembly.DefineDynamicModule("PresentationCore");
                    module.DefineType("System.Windows.Media.Imaging.BitmapImage", TypeAttributes.Public).CreateType();
                    module.DefineType("System.Windows.Media.DrawingImage", TypeAttributes.Public).CreateType();
                    s_presentationCoreShell = assembly;
                }
                return s_presentationCoreShell;
            };
        }

        public readonly string FilePath = Path.Combine(Path.GetTempPath(), "archive-" + Guid.NewGuid() + ".dat");
        public readonly StructureDescriptionDefault Structure = new StructureDescriptionDefault();
        public ObberaArchiveTreeDescription Description;
        public Framework.Archive.BL.Archive Archive;
        public ArchiveTree Tree;

        public ArchiveFixture(Action<StructureDescriptionDefault> adjustLayout = null)
        {
            Converter.SetConverter(new DescriptionConverterDefault());
            adjustLayout?.Invoke(Structure);
            Description = new ObberaArchiveTreeDescription(Structure);
            Open();
        }

        /// <summary>Opens the tree over the file store, loading it when the file exists.</summary>
        public ArchiveTree Open()
        {
            Archive = new Framework.Archive.BL.Archive(new Localizer(null));
            var description = Description.FrameworkArchiveTreeDescription;
            Tree = new ArchiveTree(Archive, description, new PersistencyManager(FilePath, description.Data));
            Archive.Add(Tree);
            return Tree;
        }

        public IArchiveNode Root { get { return Tree.RootNode; } }

        public Framework.Archive.BL.Interfaces.Description.IArchiveNodeDescription NodeDescription(NodeType type)
        {
            return Description.ObberaArchiveNodeDescriptions[type].FrameworkNodeDescription;
        }

        /// <summary>Adds a child through the parent's add command, as the add button does.</summary>
        public IArchiveNode Add(IArchiveNode parent, NodeType type, string name = null)
        {
            parent.GetAddCommand(NodeDescription(type)).Execute(null);
            var child = parent.Children.Last();
            if (name != null)
                child.Name = name;
            return child;
        }

        public void Store()
        {
            Tree.StoreCmnd.Execute(null);
        }

        public void Dispose()
        {
            File.Delete(FilePath);
        }
    }
}
