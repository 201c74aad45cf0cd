/*
 * Reads and saves .arg protocols. Reading is passed entirely to ProtocolReaderArg. Saving leaves
 * the .arg file unchanged and writes only the computed channels, through ComputedChannelWriter,
 * and a "<fileName>.comment" XML file holding the protocol comment and each commented value.
 */
using System.Linq;
using System.Xml.Linq;
using Obbera.BusinessObjects.Measurement.ComputedChannel;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.DataAccess.Interfaces;

namespace Obbera.BusinessObjects.Measurement
{
    /// <summary>
    /// Reads protocols of the 480 (.arg) through ProtocolReaderArg; the device file itself is never written,
    /// what the PC adds is kept beside it: the computed channels and the comments.
    /// </summary>
    public sealed class ProtocolReaderWriterArg : IProtocolReaderWriter
    {
        public IProtocol ReadProtocolFromFile(IProtocol protocol, IUnitConfig config, string fileName)
        {
            return new ProtocolReaderArg(protocol).Read(config, fileName);
        }

        public void SaveProtocolIntoFile(IProtocol protocol, string fileName)
        {
            new ComputedChannelWriter().WriteComputedChannels(protocol, fileName);
            WriteComments(protocol, fileName);
        }

        /// <summary>The counterpart of ProtocolReaderArg.AddCommentsFromFile.</summary>
        private static void WriteComments(IProtocol protocol, string fileName)
        {
            // A null protocol comment is stored as an empty MeasureComment element.
            var commentData = new XElement("Comments", new XElement("Header", new XElement("MeasureComment", protocol.Comment ?? string.Empty)));
            // Row and Col are positions in MeasureDataRows and in each row's MeasureValues; for
            // example a commented second value in the fourth row is written as Row 3, Col 1.
            for (int row = 0; row < protocol.MeasureDataRows.Count; row++)
            {
                var values = protocol.MeasureDataRows[row].MeasureValues.ToList();
                for (int col = 0; col < values.Count; col++)
                {
                    if (values[col] != null && !string.IsNullOrEmpty(values[col].Comment))
                    {
                        commentData.Add(new XElement("Comment", new XElement("Row", row), new XElement("Col", col), new XElement("Text", values[col].Comment)));
                    }
                }
            }
            // The existing .comment file is overwritten on each save.
            commentData.Save(fileName + ".comment");
        }
    }
}
