// Stand-in for the NValidate library (argument validation), which is not available here.
// It holds only the members the project calls: Demand.That(value, name) and its checks,
// each throwing the matching ArgumentException.
using System;
using System.Collections.Generic;

namespace NValidate.Framework
{
  public static class Demand
  {
    public static Demand<T> That<T>(T value, string name)
    {
      return new Demand<T>(value, name);
    }
  }

  public class Demand<T>
  {
    private readonly T m_Value;
    private readonly string m_Name;

    public Demand(T value, string name)
    {
      m_Value = value;
      m_Name = name;
    }

    public Demand<T> IsNotNull()
    {
      if (m_Value == null)
        throw new ArgumentNullException(m_Name);
      return this;
    }

    public Demand<T> IsNotNullOrEmpty()
    {
      IsNotNull();
      if (string.IsNullOrEmpty(m_Value as string))
        throw new ArgumentException("Value must not be empty.", m_Name);
      return this;
    }

    public Demand<T> IsEqualTo(T expected)
    {
      if (!EqualityComparer<T>.Default.Equals(m_Value, expected))
        throw new ArgumentException(string.Format("Value must be equal to {0}.", expected), m_Name);
      return this;
    }

    public Demand<T> IsTrue()
    {
      return IsEqualTo((T)(object)true);
    }

    public Demand<T> IsFalse()
    {
      return IsEqualTo((T)(object)false);
    }

    public Demand<T> IsGreaterThanOrEqualTo(T bound)
    {
      if (Comparer<T>.Default.Compare(m_Value, bound) < 0)
        throw new ArgumentOutOfRangeException(m_Name, m_Value, string.Format("Value must be greater than or equal to {0}.", bound));
      return this;
    }

    public Demand<T> IsLessThan(T bound)
    {
      if (Comparer<T>.Default.Compare(m_Value, bound) >= 0)
        throw new ArgumentOutOfRangeException(m_Name, m_Value, string.Format("Value must be less than {0}.", bound));
      return this;
    }
  }
}
