/*
 * Pairs a format pattern with the text shown for it, and offers a fixed list of two choices.
 * PossibleDateFormats builds a new array on every read, so a caller can change the returned array
 * without affecting later reads.
 */
namespace Obbera.Modules
{
	public class ObberaDateFormat
	{
	    public uint Id { get; set; }

        public string Format { get; set; }

        public string UserFormat { get; set; }

        public ObberaDateFormat(uint id, string format, string userFormat)
        {
            this.Id = id;
            this.Format = format;
            this.UserFormat = userFormat;
        }

        public static ObberaDateFormat[] PossibleDateFormats
        {
            get
            {
                ObberaDateFormat[] myDateFormats = {new ObberaDateFormat (1, "dd.mm.yyyy", "DD.MM.YYYY"), 
                                                  new ObberaDateFormat (2, "mm.dd.yyyy", "MM.DD.YYYY") };

                return myDateFormats;
            }
        }
	}
}
