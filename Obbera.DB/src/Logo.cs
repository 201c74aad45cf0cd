using System;
using System.Drawing;
using System.IO;
using Obbera.DataAccess.Interfaces;

namespace Obbera.DB
{
    /// <summary>
    /// The owner's logo for reports, kept in the configuration as a base64 image.
    /// </summary>
    public class Logo
    {
        private readonly IDatabase _database;

        public Logo(IDatabase database)
        {
            _database = database;
        }

        /// <summary>
        /// The stored logo; a blank placeholder when none is stored.
        /// </summary>
        public Bitmap UserLogo
        {
            get
            {
                string data = new Config(_database).getValueLongMachine("Owner.Logo", string.Empty);
                if (data.Length == 0) return new Bitmap(1, 1);
                using (var stream = new MemoryStream(Convert.FromBase64String(data)))
                {
                    return new Bitmap(Image.FromStream(stream));
                }
            }
        }
    }
}
