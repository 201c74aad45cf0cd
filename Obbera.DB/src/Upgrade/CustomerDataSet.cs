/*
 * An empty DataSet subclass that adds no tables or members.
 */
namespace Obbera.DB.Upgrade
{
  using System.Data;

  public class CustomerDataSet : DataSet
  {
    public CustomerDataSet()
    {
    }
  }

}
