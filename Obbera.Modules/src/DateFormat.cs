/*
 * Date part orders kept as uint values, with unknown as zero.
 */
namespace Obbera.Modules
{
    public enum DateFormat:uint { unknown=0, dayFirst=1, monthFirst=2};

}
