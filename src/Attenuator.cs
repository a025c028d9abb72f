using System.Xml.Serialization;

namespace Agilent.Physics.RFModeling {
    /// <summary>
    /// Modelling of Gain (in dB) of an attenuator. The default IIP3 is
    /// infinite dBm
    /// </summary>
    public class Attenuator : RfComponent {

        /// <summary>
        /// The default value of the attenuation of this attenuator, in dB
        /// </summary>
        private double m_DefaultAttenuation_dB;

        /// <summary>
        /// Null means the attenuation always comes from DefaultAttenuation_dB; no parameter lookup
        /// is made.
        /// </summary>
        private string m_Parameter;

        /// <summary>
        /// The Parameter Name that specifies the attenuation of this
        /// attenuator. If null, then this parameter will be ignored.
        /// </summary>
        /// <remarks>
        /// The parameter name is provided because it is named differently in
        /// different models
        /// </remarks>
        public string Parameter {
            get {
                return m_Parameter;
            }
            set {
                m_Parameter = value;
            }
        }


        /// <summary>
        /// The default value of the attenuation of this attenuator, in dB, as a positive value
        /// </summary>
        public double DefaultAttenuation_dB {
            get {
                return m_DefaultAttenuation_dB;
            }
            set {
                m_DefaultAttenuation_dB = value;
            }
        }

        /// <summary>
        /// Initializes an instance of Attenuator
        /// </summary>
        public Attenuator()
            : base() {
            DefaultAttenuation_dB = 0;
            m_Parameter = null;
        }

        /// <summary>
        /// Returns the attenuation currently selected
        /// </summary>
        /// <param name="parameters">Parameter dictionary, or null</param>
        /// <returns>The attenuation in dB, as a positive value</returns>
        protected double GetCurrentAttenuation(RFParameterPathSet parameters) {
            if (parameters != null) {
                if (m_Parameter != null) {
                    if (parameters.ContainsKey(m_Parameter)) {
                        // The stored value must be a boxed double; a bool or an int here makes the
                        // unboxing cast throw InvalidCastException.
                        return (double)parameters[m_Parameter];
                    }
                }
            }
            // Reached when parameters is null, Parameter is null, or no final path segment has the
            // parameter's name.
            return DefaultAttenuation_dB;
        }

        /// <summary>
        /// Returns the gain at frequency freq_Hz.
        /// </summary>
        /// <param name="freq_Hz">frequency at which to evaluate gain</param>
        /// <param name="parameters">State</param>
        /// <returns>The Gain in dB</returns>
        public override double Gain_dB(double freq_Hz, RFParameterPathSet parameters = null) {
            // Attenuation is subtracted from the interpolated gain. Example: a 2 dB table gain
            // with 6 dB attenuation gives -4 dB. The noise figure is not overridden, so a missing
            // NF table falls back to the loss this method reports.
            return base.Gain_dB(freq_Hz, parameters) - GetCurrentAttenuation(parameters);
        }
    }
}
