using System;
using System.Collections.Generic;

namespace Obbera.BusinessObjects.Measurement.Interfaces.ComputedChannel
{
  /// <summary>
  /// Kind of token.
  /// </summary>
  public enum TokenType
  {
    /// <summary>None.</summary>
    None,
    /// <summary>Number.</summary>
    Number,
    /// <summary>Plus.</summary>
    Plus,
    /// <summary>Minus.</summary>
    Minus,
    /// <summary>Multiply.</summary>
    Multiply,
    /// <summary>Divide.</summary>
    Divide,
    /// <summary>Unary minus.</summary>
    UnaryMinus,
    /// <summary>Channel.</summary>
    Channel,
    /// <summary>Left parenthesis.</summary>
    LeftParenthesis,
    /// <summary>Right parenthesis.</summary>
    RightParenthesis,
    /// <summary>Power.</summary>
    OperatorPow
  }
  
  public interface IComputedChannel : IChannel
  {
    /// <summary>
    /// Formula.
    /// </summary>
    String Formula { get; }
    
    /// <summary>
    /// Formula as Reverse Polish Notation.
    /// </summary>
    Queue<Token> RpnFormula { get; }

    IMeasureValue CreateValue(IMeasureDataRow measureDataRow);
  }
}
