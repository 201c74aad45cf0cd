/*
 * Adds a settable integer index to OnlineChannel, constructed through the parameterless base
 * constructor.
 */
namespace ElnoRex.Vellevia
{
    using ElnoRex;

       public class OnlineChannel480 : OnlineChannel
    {
        public int OnlineValueIndex { get; set; }

       public OnlineChannel480()
           : base()
        {
        }
    }
}
