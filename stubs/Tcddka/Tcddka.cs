// Stand-in for the Tcddka COM type library (VI2 file access) used by the VI2 reader.
// The real COM component isn't available here: no VI2 file can be opened, every access reports an error.
using System;
using System.Runtime.InteropServices;

namespace Tcddka
{
    public interface IProtocol
    {
        short NumCols { get; }
        string get_LongName(short col);
        short get_NumDecimals(short col);
        int get_UnitId(short col);
    }

    public class tcvi2fileClass
    {
        public IProtocol Open(string fileName)
        {
            throw new COMException("Tcddka is not available", unchecked((int)0x80040154));
        }
    }
}
