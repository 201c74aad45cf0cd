/*
 * Tests ObberaProtokoll.TransceiveData against a scripted ITransactor that records each sent frame
 * and plays queued replies in order. Frame builds reply frames in the layout the sent frames show,
 * so the tests can assert the exact bytes sent. They cover long requests split into 120-byte
 * blocks, resends after a NAK, and multi-block replies joined. A bad CRC, length or block number,
 * a timeout, no reply or too many NAKs give null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElnoRex;
using Obbera.Base.Communication;
using Xunit;

namespace Obbera.Tests.Instruments
{
  // The 570 protocol of ElnoRex.ObberaProtokoll against an instrument played by the test.
  public class ObberaProtokollTests
  {
    class Instrument : ITransactor
    {
      public readonly List<byte[]> Sent = new List<byte[]>();
      /// <summary>
      /// Replies are functions so that one can throw, as in the timeout case; running out of
      /// replies makes Dequeue throw.
      /// </summary>
      public readonly Queue<Func<byte[]>> Replies = new Queue<Func<byte[]>>();
      public int InitialTimeout { get; set; }
      public int ReceiveTimeout { get; set; }
      public byte[] Transact(byte[] bytesToSend) { Sent.Add(bytesToSend); return Replies.Dequeue()(); }
      public void Reply(params byte[] reply) { Replies.Enqueue(() => reply); }
    }

    // CRC-16/MCRF4XX (reflected 0x1021, init 0xFFFF), low byte first
    static byte[] Frame(int block, int count, byte[] data)
    {
      // Layout: a lead byte, the block index and the block count as two bytes each with the high
      // byte first, a one-byte payload length, then the payload and a CRC over everything before
      // it.
      var f = new List<byte> { 0x21, (byte)(block >> 8), (byte)block, (byte)(count >> 8), (byte)count, (byte)data.Length };
      f.AddRange(data);
      ushort crc = 0xFFFF;
      foreach (byte b in f)
      {
        crc ^= b;
        for (int i = 0; i < 8; i++) crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0x8408 : crc >> 1);
      }
      f.Add((byte)crc); f.Add((byte)(crc >> 8));
      return f.ToArray();
    }

    static readonly byte[] Answer = { 0, 0, 0, 0, 0x3A, 0x02 };

    [Fact]
    public void RequestIsFramedWithCrcAndReplyPayloadIsReturned()
    {
      var instrument = new Instrument();
      instrument.Reply(Frame(0, 1, Answer));
      var protocol = new ObberaProtokoll { Transactor = instrument };

      byte[] data = protocol.TransceiveData(new byte[] { 0x42, 0x01, 0x02 }, 3);

      // One block of three bytes: 0x12, block 0, count 1, length 3, the payload, then the CRC with
      // the low byte first. ExtractData drops the four leading zero bytes of the reply payload.
      Assert.Equal(new byte[] { 0x12, 0, 0, 0, 1, 3, 0x42, 0x01, 0x02, 0xFB, 0x8D }, instrument.Sent.Single());
      Assert.Equal(Answer, data);
      Assert.Equal(new byte[] { 0x3A, 0x02 }, protocol.ExtractData(data));
    }

    [Fact]
    public void LongRequestGoesIn120ByteBlocksAndANakedBlockIsSentAgain()
    {
      var instrument = new Instrument();
      instrument.Reply(0x21, 0x80, 0xFF);
      instrument.Reply(0x21, 0x80, 0x00);
      instrument.Reply(Frame(0, 1, Answer));
      var protocol = new ObberaProtokoll { Transactor = instrument };

      Assert.Equal(Answer, protocol.TransceiveData(Enumerable.Range(0, 200).Select(i => (byte)i).ToArray(), 200));

      // 200 bytes split into 120 and 80. The first frame gets a NAK and is sent again unchanged,
      // carrying block 0 of 2 with length 120. The last frame carries block 1 with length 80 and
      // starts at data byte 120, so it is 6 header + 80 + 2 CRC = 88 bytes.
      Assert.Equal(3, instrument.Sent.Count);
      Assert.Equal(instrument.Sent[0], instrument.Sent[1]);
      Assert.Equal(new byte[] { 0x12, 0, 0, 0, 2, 120, 0 }, instrument.Sent[0].Take(7));
      Assert.Equal(new byte[] { 0x12, 0, 1, 0, 2, 80, 120 }, instrument.Sent[2].Take(7));
      Assert.Equal(88, instrument.Sent[2].Length);
    }

    [Fact]
    public void MultiBlockReplyIsPulledAndJoined()
    {
      var instrument = new Instrument();
      instrument.Reply(Frame(0, 2, new byte[] { 0, 0, 0, 0, 1 }));
      instrument.Reply(Frame(1, 2, new byte[] { 2, 3 }));
      var protocol = new ObberaProtokoll { Transactor = instrument };

      Assert.Equal(new byte[] { 0, 0, 0, 0, 1, 2, 3 }, protocol.TransceiveData(new byte[] { 0x42 }, 1));
      // After block 0 of 2 the protocol asks for the next block with the three bytes asserted,
      // then joins both payloads.
      Assert.Equal(new byte[] { 0x12, 0x80, 0x0F }, instrument.Sent[1]);
    }

    [Theory]
    [InlineData("crc")]
    [InlineData("timeout")]
    [InlineData("no reply")]
    [InlineData("length")]
    [InlineData("block")]
    [InlineData("naks")]
    public void FaultyExchangeGivesNull(string fault)
    {
      var instrument = new Instrument();
      byte[] frame = Frame(0, 1, Answer);
      switch (fault)
      {
        // Flips one bit of the CRC's high byte.
        case "crc": frame[frame.Length - 1] ^= 1; instrument.Reply(frame); break;
        case "timeout": instrument.Replies.Enqueue(() => { throw new TimeoutException(); }); break;
        case "no reply": instrument.Reply(null); break;
        // Raising the length byte makes it disagree with the payload actually sent.
        case "length": frame[5]++; instrument.Reply(frame); break;
        case "block": instrument.Reply(Frame(1, 1, Answer)); break;
        // A 130-byte request needs two blocks, and the first block gets four NAKs.
        case "naks": for (int i = 0; i < 4; i++) instrument.Reply(0x21, 0x80, 0xFF); break;
      }
      var protocol = new ObberaProtokoll { Transactor = instrument };

      Assert.Null(protocol.TransceiveData(new byte[fault == "naks" ? 130 : 1], fault == "naks" ? 130 : 1));
    }

    [Fact]
    public void ShortRequestNakedEveryTimeIsSentFourTimesThenGivesNull()
    {
      var instrument = new Instrument();
      for (int i = 0; i < 10; i++) instrument.Reply(0x21, 0x80, 0xFF);
      var protocol = new ObberaProtokoll { Transactor = instrument };

      Assert.Null(protocol.TransceiveData(new byte[] { 0x42 }, 1));
      // Ten NAKs are queued, but only four sends happen before null is returned.
      Assert.Equal(4, instrument.Sent.Count);
    }

    [Fact]
    public void ReplyWithErrorTypeIdIsRejected()
    {
      var protocol = new ObberaProtokoll();
      Assert.False(protocol.CheckTSERINFO(new byte[] { 5, 0, 0, 0 }));
      Assert.Null(protocol.ExtractData(new byte[] { 5, 0, 0, 0, 0x3A }));
    }
  }
}
