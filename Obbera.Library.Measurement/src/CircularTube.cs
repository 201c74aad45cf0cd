/*
 * Four tube shapes each supply a cross-section area through the shared interface, computed from
 * their own dimensions on every read. The result is in the square of whatever length unit the
 * dimensions were set in.
 */
namespace Obbera.Library.Measurement
{
  public class RectangularTube : ITubeGeometry
  {
    private float _length;

    public float Length
    {
      get { return _length; }
      set { _length = value; }
    }

    private float _width;
    public float Width
    {
      get { return _width; }
      set { _width = value; }
    }

    /// <summary>
    /// This explicit implementation is reachable only through an ITubeGeometry reference. For
    /// example, width 2 and length 3 give 6.
    /// </summary>
    float ITubeGeometry.CrossSectionArea
    {
      get { return (_width * _length); }
    }
  }

  public class SquareTube : ITubeGeometry
  {
    private float _length;

    public float Length
    {
      get { return _length; }
      set { _length = value; }
    }

    float ITubeGeometry.CrossSectionArea
    {
      get { return (_length * _length); }
    }
  }

  public class CircularTube : ITubeGeometry
  {
    private float _diameter;

    public float Diameter
    {
      get { return _diameter; }
      set { _diameter = value; }
    }

    float ITubeGeometry.CrossSectionArea
    {
      // Diameter 0.1 gives π·0.05·0.05 ≈ 0.00785.
      get { return ((float)System.Math.PI) * (_diameter / 2) * (_diameter / 2); }
    }
  }

  public class ComplexTube : ITubeGeometry
  {
    private float _area;
    public float Area
    {
      get { return _area; }
      set { _area = value; }
    }

    float ITubeGeometry.CrossSectionArea
    {
      get { return _area; }
    }
  }
}
