using System.Xml.Serialization;

namespace Agilent.Physics.RFModeling {
    /// <summary>
    /// RF Component providing frequency interpolation of its performance
    /// </summary>
    /// <remarks>
    ///<para>
    /// The frequency-dependant performances of the RF Component are defined
    /// with LinearInterpolator structures. Please lookup that structure for
    /// more information.
    ///</para>
    /// </remarks>
    public class RfComponent : RfComponentBase {


        /// <summary>
        /// Initializes an instance of this class
        /// </summary>
        public RfComponent() {
            m_GainInterpolator_dB = new LinearInterpolator();
            m_NoiseFigureInterpolator_dB = new LinearInterpolator();
            m_Oip3Interpolator_dBm = new LinearInterpolator();
        }

        /// <summary>
        /// Evaluates the Gain in dB on this RF Component at the given frequency
        /// </summary>
        public override double Gain_dB(double freq_Hz, RFParameterPathSet parameters) {
            // If undefined, gain is 0 dB
            double gain_dB = m_GainInterpolator_dB.Interpolate(freq_Hz);
            // An empty gain table means unity gain (0 dB).
            if (!double.IsNaN(gain_dB)) {
                return gain_dB;
            } else {
                return 0;
            }
        }

        /// <summary>
        /// Evaluates the Noise figure in dB of this RF Component at the given frequency
        /// </summary>
        public override double NoiseFigure_dB(double freq_Hz, RFParameterPathSet parameters) {
            // If undefined, noise figure is |G| in dB for a loss, 0 dB otherwise
            double noiseFigure_dB = m_NoiseFigureInterpolator_dB.Interpolate(freq_Hz);
            if (!double.IsNaN(noiseFigure_dB)) {
                return noiseFigure_dB;
            } else {
                // Passive-loss rule: with no NF table, the noise figure equals the loss. Example:
                // a -3 dB gain gives a 3 dB NF.
                double gain_dB = Gain_dB(freq_Hz, parameters);
                if (gain_dB < 0) {
                    return -gain_dB;
                } else {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Evaluates the OIP3 in dBm of this RF Component at the given frequency
        /// </summary>
        public override double OIP3_dBm(double freq_Hz, RFParameterPathSet parameters) {
            // If undefined, OIP3 is infinity linear
            double oip3_dBm = m_Oip3Interpolator_dBm.Interpolate(freq_Hz);
            if (!double.IsNaN(oip3_dBm)) {
                return oip3_dBm;
            } else {
                // An infinite OIP3 drops out of cascade formulas, since its reciprocal is 0.
                return double.PositiveInfinity;
            }
        }

        /// <value>
        /// The interpolator that defines the frequency-dependant gain of
        /// this component.
        /// </value>
        private LinearInterpolator m_GainInterpolator_dB;
        [System.Xml.Serialization.XmlElement("Gain_dB")]
        public LinearInterpolator GainInterpolator_dB {
            get {
                return m_GainInterpolator_dB;
            }
            set {
                m_GainInterpolator_dB = value;
            }
        }

        /// <value>
        /// The interpolator that defines the frequency-dependant
        /// noise-figure of this component.
        /// </value>
        private LinearInterpolator m_NoiseFigureInterpolator_dB;
        [System.Xml.Serialization.XmlElement("NoiseFigure_dB")]
        public LinearInterpolator NoiseFigureInterpolator_dB {
            get {
                return m_NoiseFigureInterpolator_dB;
            }
            set {
                m_NoiseFigureInterpolator_dB = value;
            }
        }



        /// <value>
        /// The interpolator that defines the frequency-dependant OIP3 of
        /// this component.
        /// </value>
        private LinearInterpolator m_Oip3Interpolator_dBm;
        [System.Xml.Serialization.XmlElement("OIP3_dBm")]
        public LinearInterpolator Oip3Interpolator_dBm {
            get {
                return m_Oip3Interpolator_dBm;
            }
            set {
                m_Oip3Interpolator_dBm = value;
            }
        }
    }



}
