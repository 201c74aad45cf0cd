/*
 * Holds two integer margin constants, TextMargin and LeftMargin, both seven.
 */
using System;

namespace Obbera.Report.Controls
{
  struct BT
  {
    public const Int32 TextMargin = 7;
    public const Int32 LeftMargin = 7;
  }

}
