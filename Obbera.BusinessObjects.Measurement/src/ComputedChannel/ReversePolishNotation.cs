/*
 * Turns a whitespace-separated infix formula of numbers, '#'-prefixed channel names and the
 * operators + - * / into a postfix token queue with the shunting-yard method, then evaluates that
 * queue against one measure data row at a time. Conversion runs Split, which rejoins channel names
 * containing spaces, then TokenizeIt on each word: operands go straight to the output queue and
 * operators pass through a stack ordered by precedence. The queue is built once and then only
 * read: ComputeRpnFormulaValue, HasAllNeededChannels and GetHighestPrecision each enumerate it for
 * a given row without dequeuing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces.ComputedChannel;

namespace Obbera.BusinessObjects.Measurement.ComputedChannel
{
    /// <summary>
    /// This class provides methods to convert an algebraic expression in one in reverse polish notation (@> Shunting yard algorithm).
    /// The RPN formula will be computed for every measure data row.
    /// </summary>
    internal sealed class ReversePolishNotation
    {
        /// <summary>
        /// Words starting with this mark are channel references; the mark is stripped before the
        /// name is compared with Channel.UniqueName.
        /// </summary>
        private const string ChannelPrefix = "#";
        private const string OpPlus = "+";
        private const string OpMinus = "-";
        private const string OpMultiply = "*";
        private const string OpDivide = "/";

        /// <summary>
        /// Returns the tokens in postfix order, with channel tokens stripped of '#'; a blank
        /// formula gives an empty queue. Example: "#A + 2 * #B" yields A 2 B * +.
        /// </summary>
        public Queue<Token> ConvertFormulaIntoReversePolishNotation(string formula)
        {
            Queue<Token> target = new Queue<Token>();
            formula = formula.Trim();
            if (!string.IsNullOrWhiteSpace(formula))
            {
                // A leading minus becomes a subtraction from zero, because the evaluator has only
                // binary operators: "-#A" becomes "0 - #A".
                if (formula.StartsWith(OpMinus))
                {
                    formula = "0 - " + formula.Substring(OpMinus.Length).TrimStart();
                }
                string[] words = Split(formula);
                if (words.Length > 0)
                {
                    Stack<Token> opStack = new Stack<Token>();
                    foreach (string word in words)
                    {
                        TokenizeIt(word, opStack, target);
                    }
                    // Operators left on the stack after the last word are emitted top first, so
                    // the highest-precedence pending operator comes out first.
                    while (opStack.Count != 0)
                    {
                        Token tempToken = opStack.Pop();
                        target.Enqueue(tempToken);
                    }
                }
            }
            return target;
        }

        /// <summary>
        /// Splits on whitespace, where runs of spaces give empty words, then glues words onto a
        /// preceding channel word until one begins with an operator character. For example, "#Flow
        /// rate + 2" gives "#Flow rate", "+", "2". Empty words after a channel are dropped;
        /// elsewhere they pass through and are later ignored as operands.
        /// </summary>
        private string[] Split(string formula)
        {
            if (string.IsNullOrEmpty(formula))
            {
                return new string[0];
            }
            string[] words = formula.Split();
            List<string> substituteWordList = new List<string>();
            substituteWordList.Add(words[0]);
            for (int i = 1; i < words.Length; i++)
            {
                int lastIndex = substituteWordList.Count - 1;
                // Only the most recent entry is checked, so a channel name keeps absorbing words
                // until an operator character appears.
                if (substituteWordList[lastIndex].StartsWith(ChannelPrefix))
                {
                    if (words[i].Trim().Length == 0)
                    {
                        continue;
                    }
                    // Only the first character decides, so a word such as "-3" also ends the
                    // channel name and is kept as a separate word.
                    string val = words[i].Trim().Substring(0, 1);
                    switch (val)
                    {
                        case OpPlus:
                        case OpMinus:
                        case OpMultiply:
                        case OpDivide:
                            substituteWordList.Add(words[i]);
                            break;
                        default:
                            substituteWordList[lastIndex] = substituteWordList[lastIndex] + " " + words[i];
                            break;
                    }
                }
                else
                {
                    substituteWordList.Add(words[i]);
                }
            }
            return substituteWordList.ToArray();
        }

        /// <summary>
        /// Only exact operator strings count as operators; any other word, such as "-3" or "2*",
        /// goes to the operand check.
        /// </summary>
        private void TokenizeIt(string formulaPart, Stack<Token> opStack, Queue<Token> outPut)
        {
            Token token = new Token();
            token.TokenValue = formulaPart;
            token.TokenValueType = TokenType.None;

            switch (token.TokenValue)
            {
                case OpPlus:
                    token.TokenValueType = TokenType.Plus;
                    PutOperatorPlusMinusTokenInPlace(token, opStack, outPut);
                    break;
                case OpMinus:
                    token.TokenValueType = TokenType.Minus;
                    PutOperatorPlusMinusTokenInPlace(token, opStack, outPut);
                    break;
                case OpMultiply:
                    token.TokenValueType = TokenType.Multiply;
                    PutOperatorDivideMultiplyTokenInPlace(token, opStack, outPut);
                    break;
                case OpDivide:
                    token.TokenValueType = TokenType.Divide;
                    PutOperatorDivideMultiplyTokenInPlace(token, opStack, outPut);
                    break;
                default:
                    CheckForOperandToken(token, outPut);
                    break;
            }
        }

        /// <summary>
        /// Plus and minus have the lowest precedence and are left-associative, so every operator
        /// waiting on the stack moves to the output before this one is pushed.
        /// </summary>
        private void PutOperatorPlusMinusTokenInPlace(Token token, Stack<Token> opStack, Queue<Token> outPut)
        {
            if (opStack.Count > 0)
            {
                Token otherOp = opStack.Peek();
                while (IsOperatorToken(otherOp))
                {
                    outPut.Enqueue(opStack.Pop());
                    if (opStack.Count <= 0)
                    {
                        break;
                    }
                    otherOp = opStack.Peek();
                }
            }
            opStack.Push(token);
        }

        /// <summary>
        /// Multiply and divide pop only operators of equal or higher precedence and stop at the
        /// first plus or minus, which must stay beneath this operator.
        /// </summary>
        private void PutOperatorDivideMultiplyTokenInPlace(Token token, Stack<Token> opStack, Queue<Token> outPut)
        {
            if (opStack.Count > 0)
            {
                Token otherOp = opStack.Peek();
                while (IsOperatorToken(otherOp))
                {
                    if (otherOp.TokenValueType == TokenType.Plus || otherOp.TokenValueType == TokenType.Minus)
                    {
                        break;
                    }
                    outPut.Enqueue(opStack.Pop());
                    if (opStack.Count <= 0)
                    {
                        break;
                    }
                    otherOp = opStack.Peek();
                }
            }
            opStack.Push(token);
        }

        /// <summary>
        /// Channel words, and words that parse as a double in the current UI culture, are queued.
        /// Any other word, including a blank one, is dropped without notice, which can leave the
        /// postfix queue short of operands so that evaluation returns NaN.
        /// </summary>
        private void CheckForOperandToken(Token token, Queue<Token> outPut)
        {
            if (!string.IsNullOrWhiteSpace(token.TokenValue))
            {
                if (token.TokenValue.StartsWith(ChannelPrefix))
                {
                    token.TokenValueType = TokenType.Channel;
                    token.TokenValue = token.TokenValue.Remove(0, ChannelPrefix.Length);
                    outPut.Enqueue(token);
                }
                else
                {
                    double temp;
                    // With NumberStyles.Any and CurrentUICulture, the decimal and group separators
                    // follow the user's UI culture, so "2,5" can parse differently from one
                    // culture to another.
                    if (double.TryParse(token.TokenValue, NumberStyles.Any, CultureInfo.CurrentUICulture.NumberFormat, out temp))
                    {
                        token.TokenValueType = TokenType.Number;
                        outPut.Enqueue(token);
                    }
                }
            }
        }

        private bool IsOperatorToken(Token token)
        {
            switch (token.TokenValueType)
            {
                case TokenType.Plus:
                case TokenType.Minus:
                case TokenType.Multiply:
                case TokenType.Divide:
                case TokenType.OperatorPow:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Evaluates the postfix queue for one row. Any exception during evaluation is returned as
        /// float.NaN instead of propagating, for example too few operands, an unparsable number or
        /// leftover values.
        /// </summary>
        public float ComputeRpnFormulaValue(Queue<Token> rpnFormula, IMeasureDataRow measureDataRow)
        {
            try
            {
                return TryToComputeRpnFormulaValue(rpnFormula, measureDataRow);
            }
            catch (Exception)
            {
                return float.NaN;
            }
        }

        /// <summary>
        /// Uses the usual postfix evaluation: operands are pushed, and each operator pops two
        /// values and pushes the result. Token types not listed, such as None and OperatorPow, are
        /// skipped. Float division by zero gives infinity or NaN instead of throwing.
        /// </summary>
        private float TryToComputeRpnFormulaValue(Queue<Token> rpnFormula, IMeasureDataRow measureDataRow)
        {
            float val;
            Stack<float> workingStack = new Stack<float>();
            foreach (Token token in rpnFormula)
            {
                switch (token.TokenValueType)
                {
                    case TokenType.Plus:
                        if (workingStack.Count >= 2)
                        {
                            // The first pop is the right operand, so y - x and y / x keep the
                            // written order: "10 2 -" gives 8.
                            float x = workingStack.Pop();
                            float y = workingStack.Pop();
                            workingStack.Push(y + x);
                        }
                        else
                        {
                            throw new Exception("Evaluation error!");
                        }
                        break;
                    case TokenType.Minus:
                        if (workingStack.Count >= 2)
                        {
                            float x = workingStack.Pop();
                            float y = workingStack.Pop();
                            workingStack.Push(y - x);
                        }
                        else
                        {
                            throw new Exception("Evaluation error!");
                        }
                        break;
                    case TokenType.Multiply:
                        if (workingStack.Count >= 2)
                        {
                            float x = workingStack.Pop();
                            float y = workingStack.Pop();
                            workingStack.Push(y * x);
                        }
                        else
                        {
                            throw new Exception("Evaluation error!");
                        }
                        break;
                    case TokenType.Divide:
                        if (workingStack.Count >= 2)
                        {
                            float x = workingStack.Pop();
                            float y = workingStack.Pop();
                            workingStack.Push(y / x);
                        }
                        else
                        {
                            throw new Exception("Evaluation error!");
                        }
                        break;
                    case TokenType.Number:
                        if (float.TryParse(token.TokenValue, NumberStyles.Any, CultureInfo.CurrentUICulture.NumberFormat, out val))
                        {
                            workingStack.Push(val);
                        }
                        else
                        {
                            throw new Exception("Evaluation error!");
                        }
                        break;
                    case TokenType.Channel:
                        // A channel that is absent from the row reads as 0, because FirstOrDefault
                        // over floats returns the default value.
                        val = FetchChannelValue(token.TokenValue, measureDataRow);
                        workingStack.Push(val);
                        break;
                }
            }
            float result;
            // Exactly one value must remain. An empty queue, or surplus operands such as "2 3"
            // with no operator, throws here and so yields NaN.
            if (workingStack.Count == 1)
            {
                result = workingStack.Pop();
            }
            else
            {
                throw new Exception("Evaluation error!");
            }
            return result;
        }

        private float FetchChannelValue(string channelName, IMeasureDataRow measureDataRow)
        {
            return measureDataRow.MeasureValues.Where(m => m.Channel.UniqueName == channelName).Select(m => m.ValueAsFloat).FirstOrDefault();
        }

        /// <summary>
        /// Returns false as soon as one channel token has no measure value with that unique name in
        /// the row. Numbers are not checked, and a queue with no channel tokens gives true.
        /// </summary>
        internal bool HasAllNeededChannels(Queue<Token> queue, IMeasureDataRow measureDataRow)
        {
            foreach (var item in queue)
            {
                if (item.TokenValueType == TokenType.Channel)
                {
                    var val = measureDataRow.MeasureValues.Where(m => m.Channel.UniqueName == item.TokenValue).FirstOrDefault();
                    if (val == null)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the minimum of 1, the Precision of each referenced channel and the negated
        /// decimal-place count of each number literal. Example: "#A * 2.50" with channel precision
        /// 3 gives min(1, 3, -2) = -2.
        /// </summary>
        internal int GetHighestPrecision(Queue<Token> queue, IMeasureDataRow measureDataRow)
        {
            int result = 1;

            foreach (var item in queue)
            {
                if (item.TokenValueType == TokenType.Channel)
                {
                    // Expects every channel token to have a matching measure value in the row,
                    // which HasAllNeededChannels checks.
                    int precision = measureDataRow.MeasureValues.Where(m => m.Channel.UniqueName == item.TokenValue).FirstOrDefault().Channel.Precision;
                    result = Math.Min(result, precision);
                }
                else if (item.TokenValueType == TokenType.Number)
                {
                    int decimalPlace = 0;

                    // Either '.' or ',' counts as the separator, and only the text after the first
                    // separator is counted: "2.50" gives 2 places.
                    string[] splitResult = item.TokenValue.Split('.', ',');
                    if (splitResult.Length > 1)
                    {
                        decimalPlace = splitResult[1].Length;
                    }

                    result = Math.Min(result, decimalPlace * -1);
                }
            }
            return result;
        }
    }
}
