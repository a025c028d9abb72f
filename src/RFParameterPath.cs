/*
 * Holds a slash-separated parameter path as a linked list of segments, with each instance pointing
 * at one node of that list. Child returns a view of the remaining segments that shares the same
 * nodes, which is how components peel their own name off a path. Equality and hashing cover
 * segments from the current node to the end.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Agilent.Physics.RFModeling {
    public class RFParameterPath : IEquatable<RFParameterPath> {
        public const char PATH_SEPARATOR = '/';
        public RFParameterPath(string path) {
            // For example "Chain/Att" gives the nodes Chain and Att, with Current at Chain; an
            // empty string gives one empty segment.
            LinkedList<string> list = new LinkedList<string>(path.Split(PATH_SEPARATOR));
            m_Current = list.First;
        }

        private RFParameterPath() {
        }

        LinkedListNode<string> m_Current;

        public string Current {
            get {
                return m_Current.Value;
            }
        }

        public RFParameterPath Child {
            get {
                if (m_Current.Next == null) {
                    return null;
                } else {
                    return new RFParameterPath() {
                        m_Current = m_Current.Next
                    };
                }
            }
        }

        public bool IsFinal {
            get {
                return (m_Current.Next == null);
            }
        }

        public override string ToString() {
            StringBuilder sb = new StringBuilder(m_Current.Value);
            for (var p = m_Current.Next; p != null; p = p.Next) {
                sb.Append(PATH_SEPARATOR);
                sb.Append(p.Value);
            }
            return sb.ToString();
        }

        public bool Equals(RFParameterPath other) {
            var p = this.m_Current;
            var p2 = other.m_Current;
            // Walks both lists in step; "a/b" against "a/b/c" ends with only one side exhausted,
            // so the result is false.
            for (; p != null && p2 != null; p = p.Next, p2 = p2.Next) {
                if (p.Value != p2.Value) {
                    return false;
                }
            }
            return p == null && p2 == null;
        }

        public override bool Equals(object obj) {
            if (obj is RFParameterPath) {
                return this.Equals((RFParameterPath)obj);
            } else {
                return base.Equals(obj);
            }
        }

        public override int GetHashCode() {
            if (!m_Hashcode.HasValue) {
                int result = 0;
                for (var p = m_Current; p != null; p = p.Next) {
                    // XOR ignores segment order, so "a/b" and "b/a" share a hash and only Equals
                    // tells them apart; the result is cached in m_Hashcode.
                    result = result ^ p.Value.GetHashCode();
                }
                m_Hashcode = result;
            }
            return m_Hashcode.Value;
        }


        private int? m_Hashcode;
    }
}
