using System;

namespace Agilent.Physics.RFModeling {
    /// <summary>
    /// Modelling of non-frequency-dependant Gain (dB), Noise Figure (dB)
    /// and OIP3 (dBm).
    /// </summary>
    /// <remarks>
    /// Gain may be negative
    /// </remarks>
    public class FlatRfComponent : RfComponentBase {

        /// <summary>
        /// The stored gain of this component
        /// </summary>
        private double m_Gain_dB;

        /// <summary>
        /// The stored noise figure of this component
        /// </summary>
        private double m_NoiseFigure_dB;

        /// <summary>
        /// The stored OIP3 of this component
        /// </summary>
        private double m_Oip3_dBm;

        /// <summary>
        /// Initialize a FlatRfComponent with default values:
        /// Gain = 0dB, NF = 0dB, OIP3 = infinity dBm
        /// </summary>
        public FlatRfComponent() :
            this(0, 0, double.PositiveInfinity) {
        }

        /// <summary>
        /// Initialize a FlatRfComponent with specified gain, noise figure and
        /// and OIP3 values.
        /// </summary>
        public FlatRfComponent(double gain_dB, double noiseFigure_dB, double oip3_dBm) {
            // A negative noise figure would give a linear factor below 1, which is physically
            // impossible and would skew cascade sums.
            if (noiseFigure_dB < 0) {
                throw new ArgumentOutOfRangeException("noiseFigure_dB", noiseFigure_dB, "Must be >= 0");
            }
            m_Gain_dB = gain_dB;
            m_NoiseFigure_dB = noiseFigure_dB;
            m_Oip3_dBm = oip3_dBm;
        }

        public double Gain_dB_Value {
            get {
                return m_Gain_dB;
            }
            set {
                m_Gain_dB = value;
            }
        }

        public double NoiseFigure_dB_Value {
            get {
                return m_NoiseFigure_dB;
            }
            set {
                m_NoiseFigure_dB = value;
            }
        }

        public double Oip3_dBm_Value {
            get {
                return m_Oip3_dBm;
            }
            set {
                m_Oip3_dBm = value;
            }
        }

        /// <summary>
        /// Returns the gain at frequency freq_Hz.
        /// </summary>
        /// <remarks>
        /// Since this class models a frequency-independant gain, freq_Hz is
        /// ignored.
        /// </remarks>
        /// <returns>The stored Gain in dB</returns>
        public override double Gain_dB(double freq_Hz, RFParameterPathSet parameters = null) {
            // The parameters are ignored too, so a flat part never reacts to state.
            return m_Gain_dB;
        }

        public override double NoiseFigure_dB(double freq_Hz, RFParameterPathSet parameters = null) {
            return m_NoiseFigure_dB;
        }

        public override double OIP3_dBm(double freq_Hz, RFParameterPathSet parameters = null) {
            return m_Oip3_dBm;
        }
    }



}
