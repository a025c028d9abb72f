/*
 * Maps parameter paths to values, with extra lookups by a bare name that scan every key in turn. A
 * name matches only a path with one segment left, so nested parameters stay hidden until
 * FilterParameters strips their prefixes.
 */
using System;
using System.Collections.Generic;

namespace Agilent.Physics.RFModeling {
    public class RFParameterPathSet : Dictionary<RFParameterPath, object> {
        public RFParameterPathSet() {
        }

        public RFParameterPathSet(RFParameterPathSet original) : base(original) {
        }

        public RFParameterPathSet(Dictionary<RFParameterPath, object> original) : base(original) {
        }

        /// <summary>
        /// Returns the value of the final path element having the given
        /// variable name.
        /// </summary>
        public object this[string name] {
            get {
                if (name == null) {
                    throw new ArgumentNullException();
                }
                // The first match in enumeration order wins; with no match this throws
                // KeyNotFoundException.
                foreach (var item in this) {
                    if (item.Key.IsFinal && item.Key.Current == name) {
                        return item.Value;
                    }
                }
                throw new KeyNotFoundException();
            }
        }

        /// <summary>
        /// Unlike the indexer, a null name does not throw here.
        /// </summary>
        public bool ContainsKey(string name) {
            foreach (RFParameterPath item in this.Keys) {
                if (item.IsFinal && item.Current == name) {
                    return true;
                }
            }
            return false;
        }
    }
}
