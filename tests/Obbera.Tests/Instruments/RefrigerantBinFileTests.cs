using System;
using System.IO;
using System.Linq;
using ElnoRex.Alneza;
using ElnoRex.Alneza_2015;
using Xunit;

namespace Obbera.Tests.Instruments
{
  // The offline refrigerant .bin export (061's page calls these writers behind its licence gate).
  public class RefrigerantBinFileTests
  {
    // The list as the export page builds it: count, record size 129, then the records (common record first).
    static byte[] List(int records)
    {
      var value = new byte[4 + records * 129];
      value[0] = (byte)records;
      value[2] = 129;
      for (int i = 0; i < records; i++)
        value[4 + i * 129] = (byte)('A' + i);
      return value;
    }

    static byte[] Export(Func<string, bool> export)
    {
      string file = Path.GetTempFileName();
      try
      {
        Assert.True(export(file));
        return File.ReadAllBytes(file);
      }
      finally
      {
        File.Delete(file);
      }
    }

    [Fact]
    public void Export570FillsTheFileSizeWithCheckedRecords()
    {
      byte[] bytes = Export(file => new RefrigerantsBinFile().Export(file, 570, new Refrigerant570(), List(3)));
      Assert.Equal(8512, bytes.Length);
      // the first id-manager record: CRC-16/XMODEM 0x0C4A over the id 0x6097, the length 2 and the id of the last refrigerant (0x6067)
      Assert.Equal(new byte[] { 0x4A, 0x0C, 0x97, 0x60, 0x02, 0x00, 0x67, 0x60 }, bytes.Skip(18).Take(8).ToArray());
    }

    [Fact]
    public void Export558WritesFiftyNinePlaces()
    {
      byte[] bytes = Export(file => new RefrigerantsBinFile558().Export(file, 558, new Refrigerant558(), List(3)));
      Assert.Equal(8512, bytes.Length);
      // the display order (at 36) holds 59 places of 10 bytes; the last of the 59 records of 133 bytes after it has the id 0x60A1
      Assert.Equal(2 + 10 * 59, BitConverter.ToUInt16(bytes, 36 + 4));
      Assert.Equal(0x60A1, BitConverter.ToUInt16(bytes, 36 + 6 + 592 + 58 * 133 + 2));
    }
  }
}
