namespace ElnoRex.Vellevia
{
    using obbera.generalChannel;

       public class OnlineChannel480 : OnlineChannel
    {
        public int OnlineValueIndex { get; set; }

       public OnlineChannel480()
           : base()
        {
        }
    }
}
