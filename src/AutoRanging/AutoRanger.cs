using System;

namespace Agilent.Physics.RFModeling.AutoRanging {
    internal abstract class AutoRanger {
        /// <summary>
        /// The largest power allowed at the mixer input, in dBm.
        /// </summary>
        private const double MIXER_MAX_POWER_dBm = -10.0;

        static readonly protected double ms_Ln10 = Math.Log(10);

        protected RFModel m_Model;
        protected double m_Frequency_Hz;
        protected double m_Input_dBm;


        /// <summary>
        /// Determines if the given parameter is valid at this range
        /// </summary>
        public abstract bool Filter(RFState parameters);

        /// <summary>
        /// Evaluates the probability for this RF Range and for the given parameter
        /// </summary>
        public abstract double Evaluate(RFState parameters);

        /// <summary>
        /// Determines which of the left or right should be chosen.
        /// </summary>
        public abstract Selection Select(double left, double right);

        protected AutoRanger(RFModel model, double frequency_Hz, double input_dBm) {
            this.m_Model = model;
            this.m_Frequency_Hz = frequency_Hz;
            this.m_Input_dBm = input_dBm;
        }

        /// <summary>
        /// Do this range filter because as the gain increases above -10 dBm,
        /// the mixer is overdriven.
        /// </summary>
        protected bool FilterForMixerPower(RFState parameters) {
            // Example: a -30 dBm input with 25 dB gain gives -5 dBm, which exceeds -10, so the
            // range is rejected.
            return m_Input_dBm + m_Model.Gain_dB(m_Frequency_Hz, parameters) <= MIXER_MAX_POWER_dBm;
        }

        protected static Selection SelectLeast(double left, double right) {
            // Ties go to Left.
            if (left <= right) {
                return Selection.Left;
            } else {
                return Selection.Right;
            }
        }

        /// <summary>
        /// Returns the side holding the greatest value
        /// </summary>
        protected static Selection SelectGreatest(double left, double right) {
            if (left >= right) {
                return Selection.Left;
            } else {
                return Selection.Right;
            }
        }
    }
}
