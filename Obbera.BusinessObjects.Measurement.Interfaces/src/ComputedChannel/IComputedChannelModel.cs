/*
 * Declares the token record that computed-channel formulas are split into, and the operations that
 * create, update or remove a computed channel in a protocol.
 */
using System;
using Obbera.Library.Measurement;

namespace Obbera.BusinessObjects.Measurement.Interfaces.ComputedChannel
{
  /// <summary>
  /// Pairs a token's literal text with its TokenType, so number and channel tokens keep their
  /// source text.
  /// </summary>
  public struct Token
  {
    public string TokenValue;
    public TokenType TokenValueType;
  }

  public interface IComputedChannelModel
  {
    void CreateComputedChannelAndAddToProtocol(String channelName, String formula, Unit resultUnit, IProtocol protocol);
    void RemoveComputedChannelFromProtocol(IComputedChannel computedChannel, IProtocol protocol);
    void UpdateComputedChannelInProtocol(IComputedChannel computedChannel, String channelName, String formula, Unit resultUnit, IProtocol protocol);
  }
}
