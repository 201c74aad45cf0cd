/*
 * Builds the EasyClimate and the default archive structure descriptions without a database and
 * checks the tree each allows: depth limits, which child node types each node may get by insert or
 * by paste, name length and uniqueness, and attribute group order. It also checks that the two
 * description converters and the shared Converter turn only fully prefixed names into enum values
 * and give Unknown for the rest. A last check covers the unit helpers, which fall back to ISO
 * units when no config is passed. Find and Same keep the assertions short.
 */
using System.Linq;
using Obbera.Base.StructureDescription;
using Obbera.Base.StructureDescription.EasyClimate;
using Xunit;

namespace Obbera.Tests.Structure
{
    public class StructureLayoutTests
    {
        /// <summary>
        /// Single throws when the description holds no node of the type or more than one, so each
        /// lookup also asserts that the type occurs exactly once.
        /// </summary>
        private static Node Find(StructureRoot root, NodeType type)
        {
            return root.Nodes.Single(n => n.Type == type);
        }

        /// <summary>
        /// Both sequences are joined with commas and compared as strings, so order counts and a
        /// failure prints the whole list, e.g. "MeasureSite,Folder" against "Folder,MeasureSite".
        /// </summary>
        private static void Same(System.Collections.Generic.IEnumerable<NodeType> actual, params NodeType[] expected)
        {
            Assert.Equal(string.Join(",", expected), string.Join(",", actual));
        }

        [Fact]
        public void EasyClimateLayoutAllowsItsChildrenWithinDepthAndNameLimits()
        {
            // no database: the config falls back to its defaults
            var description = new StructureDescriptionEasyClimate(null);
            var root = description.RootDescription;

            Assert.Equal(15, root.MaxTreeDepth);
            // The root node is looked up through the type the description names as its root, not
            // through a fixed NodeType.
            Node rootNode = Find(root, root.RootNodeType);
            Assert.False(rootNode.IsRemoveable);
            Same(rootNode.InsertableChildren, NodeType.MeasuringPoint, NodeType.MeasureSite, NodeType.Folder);

            Node folder = Find(root, NodeType.Folder);
            Assert.Equal(9, folder.MaxAllowedNesting);
            Assert.Equal(16, folder.MaxLength);
            Same(folder.InsertableChildren, NodeType.MeasureSite, NodeType.Folder, NodeType.T480, NodeType.T480Mean, NodeType.T835);

            Node site = Find(root, NodeType.MeasureSite);
            Same(site.InsertableChildren, NodeType.MeasuringPointBasedOnSite);

            // a report can be pasted below a measuring point, not created there
            Node point = Find(root, NodeType.MeasuringPointBasedOnSite);
            Assert.Contains(NodeType.Report, point.PasteableChildren);
            Assert.DoesNotContain(NodeType.Report, point.InsertableChildren);
            Same(point.InsertableChildren, NodeType.Program, NodeType.Turbulence, NodeType.Rlt, NodeType.WBGT, NodeType.Pmv, NodeType.TRltDefault);

            // These are the types the description treats as measurements, in this order; T480Mean
            // may be inserted below a folder but is not among them.
            Same(description.MeasurementNodeTypes, NodeType.T480, NodeType.TurbulenceAverage, NodeType.T480Mv, NodeType.T835);
            // Every node except the archive root keeps the 16-character limit the folder check
            // above already saw.
            Assert.All(root.Nodes.Where(n => n.Type != NodeType.ArchivePc), n => Assert.Equal(16, n.MaxLength));

            // every named node carries a unique name of at most 40 characters
            StringAttribute name = folder.AttributeGroups[0].StringAttributes.Single(a => a.Type == StringAttributeType.NodeName);
            // name is taken from the folder's first attribute group, and Single also asserts that
            // this group has exactly one NodeName attribute.
            Assert.True(name.IsUnique);
            Assert.Equal(40, name.MaxLength);
        }

        [Fact]
        public void DefaultLayoutNestsCustomerSiteInstallationComponentMeasurement()
        {
            // Unlike the EasyClimate description this one takes no argument; it gives the fixed
            // chain ArchivePc, Customer, MeasureSite, Installation, Component, with Measurement
            // insertable from Customer down and as the only leaf.
            var root = new StructureDescriptionDefault().RootDescription;

            // Six is also the number of nodes in the longest chain checked below, from ArchivePc
            // to Measurement.
            Assert.Equal(6, root.MaxTreeDepth);
            Assert.Equal(NodeType.ArchivePc, root.RootNodeType);
            Same(Find(root, NodeType.ArchivePc).InsertableChildren, NodeType.Customer);
            Same(Find(root, NodeType.Customer).InsertableChildren, NodeType.MeasureSite, NodeType.Measurement);
            Same(Find(root, NodeType.MeasureSite).InsertableChildren, NodeType.Installation, NodeType.Measurement);
            Same(Find(root, NodeType.Installation).InsertableChildren, NodeType.Component, NodeType.Measurement);
            Same(Find(root, NodeType.Component).InsertableChildren, NodeType.Measurement);
            Assert.Empty(Find(root, NodeType.Measurement).InsertableChildren);
        }

        /// <summary>
        /// Only names with the full EasyClimate prefix convert; a known type name without it,
        /// "T835", gives Unknown just as an unknown suffix does.
        /// </summary>
        [Theory]
        [InlineData("Enum.Archive.Klima.KlimaNode.T835", NodeType.T835)]
        [InlineData("Enum.Archive.Klima.KlimaNode.NoSuchNode", NodeType.Unknown)]
        [InlineData("T835", NodeType.Unknown)]
        public void EasyClimateConverterReadsNodeTypesAndRefusesUnknownNames(string text, NodeType expected)
        {
            Assert.Equal(expected, new DescriptionConverterEasyClimate().StringToNodeType(text));
        }

        /// <summary>
        /// The default converter expects the shorter "Enum.Archive." prefix; both the bare
        /// "Customer" and an unknown suffix give Unknown.
        /// </summary>
        [Theory]
        [InlineData("Enum.Archive.NoSuchNode", NodeType.Unknown)]
        [InlineData("Customer", NodeType.Unknown)]
        [InlineData("Enum.Archive.Customer", NodeType.Customer)]
        public void DefaultConverterReadsNodeTypesAndRefusesUnknownNames(string text, NodeType expected)
        {
            Assert.Equal(expected, new DescriptionConverterDefault().StringToNodeType(text));
        }

        [Fact]
        public void AttributeNamesReadBackOrFallToUnknown()
        {
            Assert.Equal(FloatAttributeType.AirPressure, Converter.StringToFloatAttributeType("Enum.Archive.Klima.FloatAttribute.AirPressure"));
            Assert.Equal(FloatAttributeType.Unknown, Converter.StringToFloatAttributeType("Enum.Archive.Klima.FloatAttribute.Nothing"));
            // A bare name without any prefix is not read back, even though the attribute type
            // exists.
            Assert.Equal(StringAttributeType.Unknown, Converter.StringToStringAttributeType("NodeName"));
            // The test expects the long-attribute lookup to accept an arbitrary leading part, here
            // "x", before ".LongAttribute.".
            Assert.Equal(LongAttributeType.MeasurementRate, Converter.StringToLongAttributeType("x.LongAttribute.MeasurementRate"));
        }

        [Fact]
        public void MeasuringPointAirSpeedTakesTheVelocityUnitNotTheTemperatureUnit()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Set so that the fallback config yields its US defaults; the previous culture is
            // restored in finally so that later tests on this thread keep their own.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            try
            {
                // no database: the config's US defaults, degrees Fahrenheit among them
                var root = new StructureDescriptionEasyClimate(null).RootDescription;
                FloatAttribute speed = Find(root, NodeType.MeasuringPoint).AttributeGroups[0].FloatAttributes.Single(a => a.Type == FloatAttributeType.Speed);
                // Speed keeps the m/s text although the defaults are US ones, and the test expects
                // HasUnit to be false for it.
                Assert.Equal("Enum.Archive.Unit.ms", speed.TrailingText);
                Assert.False(speed.HasUnit);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void DuctFolderFilesItsRectangleAndCircleFramesUnderTwoGroupTypes()
        {
            var root = new StructureDescriptionEasyClimate(null).RootDescription;
            // The duct node's first two groups hold the rectangle frame and the circle frame
            // attributes, in that order.
            var groups = Find(root, NodeType.Rlt).AttributeGroups;
            Assert.Equal(AttributeGroupType.RltRectangularFrameAttributes, groups[0].Type);
            Assert.Equal(AttributeGroupType.RltCircularFrameAttributes, groups[1].Type);
        }

        [Fact]
        public void UserUnitsFallBackToIsoWithoutConfig()
        {
            // With a null config each helper overwrites the same attribute's TrailingText, so the
            // three checks run in sequence: hPa for pressure, GradC for temperature and ms for
            // velocity.
            var attribute = new FloatAttribute(1, FloatAttributeType.AirPressure, 0, null, null, 2);
            ParameterDescriptionHelper.SetUserUnitPressure(null, attribute);
            Assert.Equal("Enum.Archive.Unit.hPa", attribute.TrailingText);
            ParameterDescriptionHelper.SetUserUnitTemperature(null, attribute);
            Assert.Equal("Enum.Archive.Unit.GradC", attribute.TrailingText);
            ParameterDescriptionHelper.SetUserUnitVelocity(null, attribute);
            Assert.Equal("Enum.Archive.Unit.ms", attribute.TrailingText);
        }
    }
}
