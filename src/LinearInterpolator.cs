using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Agilent.Physics.RFModeling
{
    /// <summary>
    /// Represents a function from double values to double values, defined by a
    /// set of points. Between the points, the function is interpolated; out of
    /// their bounds, it is extrapolated from the nearest two points.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Evaluation of the function is by Linear Interpolator
    /// </para>
    /// 
    /// </remarks>
    public class LinearInterpolator : ICollection<LinearInterpolator.Point> {

        /// <summary>
        /// A public struct internally used by the LinearInterpolator class.
        /// </summary>
        public struct Point {
            /// <summary>
            /// Points built in code always serialize their frequency. Only a lone point copied out
            /// by CopyTo or the enumerator has it cleared.
            /// </summary>
            public Point(double frequency, double value) {
                Frequency = frequency;
                FrequencySpecified = true;
                Value = value;
            }

            /// <value>Corresponds to key</value>
            [XmlAttribute]
            public double Frequency;

            /// <value>A true value means Frequency is serialized.</value>
            [XmlIgnore]
            public bool FrequencySpecified;

            /// <value>Corresponds to value</value>
            [XmlAttribute]
            public double Value;

            #region Conversion utilities to KeyValuePair<double, double>
            public static implicit operator KeyValuePair<double, double>(Point value) {
                return new KeyValuePair<double, double>(value.Frequency, value.Value);
            }

            public static implicit operator Point(KeyValuePair<double, double> value) {
                return new Point(value.Key, value.Value);
            }
            #endregion
        }



        private System.Collections.Generic.SortedList<double, double> m_Elements;

        /// <summary>
        /// Instantiate an empty LinearInterpolator
        /// </summary>
        public LinearInterpolator() {
            m_Elements = new SortedList<double, double>();

        }

        /// <summary>
        /// A utility method for adding points
        /// </summary>
        public void Add(Point item) {
            // SortedList.Add throws ArgumentException on a duplicate frequency, so each frequency
            // may appear only once.
            m_Elements.Add(item.Frequency, item.Value);
        }

        /// <summary>
        /// A utility method for adding points
        /// </summary>
        public void Add(double key, double value) {
            m_Elements.Add(key, value);
        }

        /// <summary>
        /// Evaluates the function represented by this instance at value x
        /// </summary>
        /// <returns>
        /// If no points are defined, NaN.
        /// </returns>
        public double Interpolate(double x) {
            int n = m_Elements.Count;

            // If there are no elements, perhaps this should return 1, but we have
            // decided to return NaN instead.
            if (n < 1) {
                // Callers such as RfComponent treat NaN as "undefined" and substitute their own
                // default.
                return double.NaN;
            }

            // If there is a single element, return its value
            if (n == 1) {
                // A single point defines a constant function at every frequency.
                return m_Elements.Values[0];
            }


            // Binary search:

            // Points for interpolation
            // When the loop terminates,
            //      q == p+1 and
            //      x is between points #p and #q
            int p = 0; // 0-based index (as in C#)
            int q = n - 1; // 0-based index (as in C#)
            IList<double> keys = m_Elements.Keys;

            // The bounds start at the first and last keys, so x below the range ends with p=0, q=1
            // and x above it with p=n-2, q=n-1. The formula then extrapolates along the end
            // segment.
            while (q - p > 1) {
                int m = (q + p) / 2; // a mid-index point
                if (keys[m] <= x) {
                    p = m;
                } else {
                    q = m;
                }
            }

            // assert: q == p+1
            // assert: keys[p] <= x < keys[q] when x is within the defined points

            double key1 = m_Elements.Keys[p];
            double value1 = m_Elements.Values[p];
            double key2 = m_Elements.Keys[q];
            double value2 = m_Elements.Values[q];

            // Example: points (1e9, 2) and (2e9, 4) at x = 1.5e9 give 2 + 0.5 * 2 = 3. The same
            // segment at x = 3e9 extrapolates to 6.
            return value1 + ((x - key1) / (key2 - key1) * (value2 - value1));

        }

        #region ICollection<Point> Members

        int ICollection<Point>.Count {
            get {
                return m_Elements.Count;
            }
        }

        bool ICollection<Point>.IsReadOnly {
            get {
                return false;
            }
        }

        void ICollection<Point>.Clear() {
            m_Elements.Clear();
        }

        bool ICollection<Point>.Contains(Point item) {
            // A match needs the same frequency and exactly the same value, compared by double
            // equality.
            if (m_Elements.ContainsKey(item.Frequency) && m_Elements[item.Frequency] == item.Value) {
                return true;
            } else {
                return false;
            }
        }

        void ICollection<Point>.CopyTo(Point[] array, int arrayIndex) {
            if (array == null) {
                throw new ArgumentNullException("array");
            } else if (arrayIndex < 0) {
                throw new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "arrayIndex must be greater than or equal to 0");
            } else if (arrayIndex + m_Elements.Count > array.Length) {
                throw new ArgumentException("Not enough space in destination array for CopyTo() to complete");
            } else {
                if (m_Elements.Count > 1) {
                    int index = arrayIndex;
                    foreach (KeyValuePair<double, double> item in m_Elements) {
                        // Each pair converts implicitly to a Point with FrequencySpecified set to
                        // true.
                        array[index++] = item;
                    }
                } else if (m_Elements.Count == 1) {
                    // When there is a single point, copy it with an unspecified frequency.
                    // When there are no point, not copy anything, and when there are many,
                    // copy all normally.
                    Point pt;
                    // A single point is frequency-independent, so its frequency is left out of the
                    // XML.
                    pt.Frequency = 0;
                    pt.Value = m_Elements.Values[0];
                    pt.FrequencySpecified = false;
                    array[arrayIndex] = pt;
                }
            }
        }

        bool ICollection<Point>.Remove(Point item) {
            if (((ICollection<Point>)this).Contains(item)) {
                // Removes by frequency only, after Contains has confirmed that the value matches.
                m_Elements.Remove(item.Frequency);
                return true;
            } else {
                return false;
            }
        }

        #endregion

        #region IEnumerable<Point> Members

        /// <summary>
        /// The enumerator used to evaluate the points of this instances. It
        /// iterates on a LinearInterpolator and returns a pair of values.
        /// </summary>
        public class Enumerator : IEnumerator<Point> {


            public Enumerator(LinearInterpolator target) {
                m_Enumerator = target.m_Elements.GetEnumerator();
                // Mirrors CopyTo: with exactly one point, the enumerated Point omits its frequency
                // when serialized.
                m_Singular = target.m_Elements.Count == 1;
            }

            private bool m_Singular;

            private IEnumerator<KeyValuePair<double, double>> m_Enumerator;

            public Point Current {
                get {
                    Point pt = m_Enumerator.Current;
                    pt.FrequencySpecified = !m_Singular;
                    return pt;
                }
            }

            public void Dispose() {
                // Once disposed, any further use of this enumerator throws NullReferenceException.
                m_Enumerator = null;
            }

            object System.Collections.IEnumerator.Current {
                get {
                    return this.Current;
                }
            }

            public bool MoveNext() {
                return m_Enumerator.MoveNext();
            }

            public void Reset() {
                m_Enumerator.Reset();
            }
        }
        #endregion

        #region IEnumerable<Point> Members

        IEnumerator<Point> IEnumerable<Point>.GetEnumerator() {
            return new Enumerator(this);
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return new Enumerator(this);
        }

        #endregion
    }
}
