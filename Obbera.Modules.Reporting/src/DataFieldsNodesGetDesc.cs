/*
 * Empty class with only a parameterless constructor.
 */
namespace Obbera.Modules.Reporting
{
	public class DataFieldsNodesGetDesc
	{
		public DataFieldsNodesGetDesc()
		{
		}
	}
}
