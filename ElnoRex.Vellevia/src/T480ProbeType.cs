using System.Collections.Generic;
using System.ComponentModel;
using ElnoRex.Interfaces;
using Obbera.Library.Measurement;
using wrapmmgr;

namespace ElnoRex.Vellevia
{
  /// <summary>
  /// Description of a probetype.
  /// </summary>
  public struct T480ProbeType
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public T480ProbeType(string name, string image, List<Unit> adjustmentUnits)
    {
      _name = name;
      _image = image;
      _adjustmentUnits = adjustmentUnits;
    }

    private string _name;
    /// <summary>
    /// Gets/sets the name of the probetype
    /// </summary>
    public string Name
    {
      get { return this._name; }
      set { this._name = value; }
    }

    private string _image;
    /// <summary>
    /// Gets/sets the image of the probetype
    /// </summary>
    public string Image
    {
      get { return this._image; }
      set { this._image = value; }
    }

    private List<Unit> _adjustmentUnits;
    /// <summary>
    /// Gets/sets the supported adjustment units of the probetype
    /// </summary>
    public List<Unit> AdjustmentUnits
    {
      get { return this._adjustmentUnits; }
      set { this._adjustmentUnits = value; }
    }
  }
}
