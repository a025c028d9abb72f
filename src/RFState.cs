using System.Collections.Generic;

namespace Agilent.Physics.RFModeling {
    /// <summary>
    /// Associates variables with values.
    /// </summary>
    /// <remarks>
    /// Usage:
    /// <code>
    /// RFState state = new RFState();
    /// state["NAME"] = value;
    /// </code>
    /// </remarks>
    public class RFState : Dictionary<string, object>, IRFStateContainer {
        /// <summary>
        /// Keys are the parameter names of RFModel mappings, which Named2Pathed translates into
        /// paths.
        /// </summary>
        public RFState() : base() {
        }

        public RFState(RFState original) : base(original) {

        }

        public RFState(Dictionary<string, object> original)
            : base(original) {

        }

        #region IRFStateContainer Members

        RFState IRFStateContainer.RFState {
            get {
                // The state is its own container, with no copy made.
                return this;
            }
        }

        #endregion
    }
}
