/*
 * Builds a customer, measure site and installation in a fresh archive fixture, then checks what
 * the stock change recipient reads from the picked installation. That is the installation's own
 * Guid attribute, and a recipient text that joins node names up the tree with the first address
 * found on the way. Set writes a string attribute through the archive description for the given
 * node type.
 */
using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Modules.Refrigerants;
using Obbera.Tests.Archive;
using Xunit;

namespace Obbera.Tests.Refrigerants
{
    /// <summary>
    /// The stock change's recipient as the "..." picker fills it, from a node of the default layout.
    /// </summary>
    public class StockChangeRecipientTests
    {
        /// <summary>
        /// Converter.TypeToString turns the attribute enum into the parameter name the value is
        /// stored under.
        /// </summary>
        private static void Set(ArchiveFixture f, NodeType type, IArchiveNode node, StringAttributeType attribute, string value)
        {
            f.Description.ObberaArchiveNodeDescriptions[type].StringParameters.SetValue(node, Converter.TypeToString(attribute), value);
        }

        [Fact]
        public void PickedInstallationGivesItsGuidAndTheNearestAddress()
        {
            using (var f = new ArchiveFixture())
            {
                var customer = f.Add(f.Root, NodeType.Customer, "Smith");
                var site = f.Add(customer, NodeType.MeasureSite, "Hall 2");
                var installation = f.Add(site, NodeType.Installation, "Unit 1");
                Set(f, NodeType.Installation, installation, StringAttributeType.Guid, "4f1c");
                Set(f, NodeType.Customer, customer, StringAttributeType.CustomerStreet, "Main St 1");
                Set(f, NodeType.Customer, customer, StringAttributeType.CustomerZIPCode, "12345");
                Set(f, NodeType.Customer, customer, StringAttributeType.CustomerCity, "Town");

                Assert.Equal("4f1c", StockChangeRecipient.GetSelectedGuid(f.Description, installation));
                // With no address on the installation or the site, the walk reaches the customer,
                // so all three names come first, then the street, then the city line built by
                // CompleteCity.
                Assert.Equal("Unit 1;Hall 2;Smith;Main St 1," + Address.CompleteCity("12345", "Town"),
                    StockChangeRecipient.GetRecipient(f.Description, installation));

                // the site's own address ends the walk there
                Set(f, NodeType.MeasureSite, site, StringAttributeType.MeasureSitesCity, "Port");
                // Once the site has a city, the walk stops there: the customer's name and address
                // drop out, and CompleteCity gets an empty ZIP code because the site has none.
                Assert.Equal("Unit 1;Hall 2;" + Address.CompleteCity("", "Port"), StockChangeRecipient.GetRecipient(f.Description, installation));
            }
        }
    }
}
