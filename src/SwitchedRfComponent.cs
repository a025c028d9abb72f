using System.Xml.Serialization;

namespace Agilent.Physics.RFModeling {
    /// <summary>
    /// RF Component providing distinct RF Component functions for two states
    /// (On or Off).
    /// </summary>
    /// <remarks>
    /// <para>
    /// This simulates an RF Component that can be bypassed (in Bypass mode).
    /// Such components are metallic microwave switches, which either as a
    /// negligible loss (Bypass mode) or attenuate the signal.
    /// </para>
    /// </remarks>
    public class SwitchedRfComponent : RfComponentBase {

        /// <summary>
        /// Initializes a SwitchedRfComponent with defaults
        /// </summary>
        public SwitchedRfComponent() :
            base() {
            // False selects OffState.
            m_DefaultState = false; //the default is the lowest performance
        }

        private RfComponentBase m_OnState;
        private RfComponentBase m_OffState;

        private bool m_DefaultState;

        private string m_Parameter;
        /// <summary>
        /// Indicates the name of the parameter which will drive this RF
        /// component selection. If null (default) then DefaultState is always
        /// used
        /// </summary>
        public string Parameter {
            get {
                return m_Parameter;
            }
            set {
                m_Parameter = value;
            }
        }
        /// <summary>
        /// Indicates which state (On or Off) is selected by default
        /// </summary>
        public bool DefaultState {
            get {
                return m_DefaultState;
            }
            set {
                m_DefaultState = value;
            }
        }

        /// <summary>
        /// Returns the RF Component that is active in the On state
        /// </summary>
        public RfComponentBase OnState {
            get {
                return m_OnState;
            }
            set {
                m_OnState = value;
            }
        }

        /// <summary>
        /// Returns the RF Component that is active in the Off state
        /// </summary>
        public RfComponentBase OffState {
            get {
                return m_OffState;
            }
            set {
                m_OffState = value;
            }
        }


        /// <summary>
        /// Returns the active component, given the state of Parameter
        /// </summary>
        /// <remarks>
        /// This usually corresponds to the output of a D/A converter described
        /// outside of this class.
        /// </remarks>
        protected RfComponentBase GetCurrentState(RFParameterPathSet parameters) {
            bool on;
            if (parameters != null &&
                m_Parameter != null && parameters.ContainsKey(m_Parameter)) {
                // The value must be a boxed bool, or the cast throws.
                on = (bool)parameters[m_Parameter];
            } else {
                on = DefaultState;
            }
            if (on) {
                // Returns null if that state was never set, so the evaluation that follows throws.
                return OnState;
            } else {
                return OffState;
            }
        }

        protected override void DoBind(RFModelStore parent) {
            // Both branches must be set, or Bind throws NullReferenceException.
            OnState.Bind(parent);
            OffState.Bind(parent);
        }

        public override double Gain_dB(double freq_Hz, RFParameterPathSet parameters = null) {
            // Parameters are filtered by this switch's Name, so its own parameter and its
            // children's must be addressed as "Name/..." from the parent.
            var localParameters = FilterParameters(parameters);
            return GetCurrentState(localParameters).Gain_dB(freq_Hz, localParameters);
        }

        public override double NoiseFigure_dB(double freq_Hz, RFParameterPathSet parameters = null) {
            var localParameters = FilterParameters(parameters);
            return GetCurrentState(localParameters).NoiseFigure_dB(freq_Hz, localParameters);
        }

        public override double OIP3_dBm(double freq_Hz, RFParameterPathSet parameters = null) {
            var localParameters = FilterParameters(parameters);
            return GetCurrentState(localParameters).OIP3_dBm(freq_Hz, localParameters);
        }
    }
}
