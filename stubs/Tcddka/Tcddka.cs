// Stand-in for the Tcddka COM type library (VI2 file access) used by 007's ProtocolReaderVi2.
// The real COM component isn't available here. This stand-in reads a .vi2 file in a plain text form of
// its own (UTF-8, one entry a line, numbers and times in the invariant culture; empty lines and lines
// starting with '#' are skipped):
//   author <instrument code>                       e.g. "author t17c"
//   column <name>;<unit number>;<decimals>         one line per column, in order; the unit number is
//                                                  the program's Unit value (1 = GradC)
//   row <time>;<value>;<value>...                  one line per row, time as 2024-03-01T10:00:00,
//                                                  then one value per column
// It is not the instruments' VI2 file format.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Tcddka
{
    public interface IProtocol
    {
        string Author { get; }
        short NumCols { get; }
        int NumRows { get; }
        string get_LongName(short col);
        short get_NumDecimals(short col);
        int get_UnitId(short col);
        DateTime get_TimeStamp(int row);
        float get_Val(int row, short col);
    }

    public class tcvi2fileClass
    {
        public IProtocol Open(string fileName)
        {
            return new TextProtocol(File.ReadAllLines(fileName));
        }
    }

    internal sealed class TextProtocol : IProtocol
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private readonly List<string[]> _columns = new List<string[]>();
        private readonly List<string[]> _rows = new List<string[]>();

        public TextProtocol(IEnumerable<string> lines)
        {
            Author = string.Empty;
            foreach (var line in lines.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                int space = line.IndexOf(' ');
                string key = space < 0 ? line : line.Substring(0, space);
                string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
                switch (key)
                {
                    case "author": Author = rest; break;
                    case "column": _columns.Add(rest.Split(';')); break;
                    case "row": _rows.Add(rest.Split(';')); break;
                    default: throw new FormatException("Unknown VI2 line: " + line);
                }
            }
        }

        public string Author { get; private set; }
        public short NumCols { get { return (short)_columns.Count; } }
        public int NumRows { get { return _rows.Count; } }

        public string get_LongName(short col) { return _columns[col][0]; }
        public short get_NumDecimals(short col) { return short.Parse(_columns[col][2], Inv); }
        public int get_UnitId(short col) { return int.Parse(_columns[col][1], Inv); }
        public DateTime get_TimeStamp(int row) { return DateTime.Parse(_rows[row][0], Inv); }
        public float get_Val(int row, short col) { return float.Parse(_rows[row][col + 1], Inv); }
    }
}
