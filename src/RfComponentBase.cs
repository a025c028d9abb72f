using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Agilent.Physics.RFModeling {
    #region Derived classes known by XmlSerialization
    /// <summary>
    /// Base class of the RF Components
    /// </summary>
    /// <seealso cref="RFModel"/>
    /// <seealso cref="RfComponent"/>
    /// <seealso cref="Attenuator"/>
    /// <seealso cref="RfComponentChain"/>
    /// <seealso cref="NamedRfComponent"/>
    /// <seealso cref="FlatRfComponent"/>
    [XmlInclude(typeof(RfComponent)), XmlInclude(typeof(Attenuator)), XmlInclude(typeof(FlatRfComponent)), XmlInclude(typeof(NamedRfComponent)), XmlInclude(typeof(SwitchedRfComponent)), XmlInclude(typeof(RfComponentChain))]
    public abstract class RfComponentBase {

        /// <summary>
        /// Evaluates the Gain (before band switching) of the
        /// given stage, in dB
        /// </summary>
        public abstract double Gain_dB(double freq_Hz, RFParameterPathSet parameters);

        /// <summary>
        /// Evaluates the cascaded gain (before band switching) induced by
        /// a pair of stages
        /// </summary>
        public double CascadedGain_dB(RfComponentBase stage2, double freq_Hz, RFParameterPathSet parameters) {
            // In dB, the gains of cascaded stages add.
            double g1 = Gain_dB(freq_Hz, parameters);
            double g2 = stage2.Gain_dB(freq_Hz, parameters);
            return g1 + g2;
        }


        private static readonly double ms_Ln10 = Math.Log(10);
        /// <summary>
        /// Evaluates the cascaded noise-figure induced by
        /// a pair of stages
        /// </summary>
        public double CascadedNoiseFigure_dB(RfComponentBase stage2, double freq_Hz, RFParameterPathSet parameters) {
            double nf1_dB = NoiseFigure_dB(freq_Hz, parameters);
            double nf2_dB = stage2.NoiseFigure_dB(freq_Hz, parameters);

            double g1_dB = Gain_dB(freq_Hz, parameters);

            // Converts dB to a linear ratio: 10^(x/10).
            double nf1 = Math.Exp(ms_Ln10 * nf1_dB / 10);
            double nf2 = Math.Exp(ms_Ln10 * nf2_dB / 10);
            double g1 = Math.Exp(ms_Ln10 * (g1_dB) / 10);
            // Friis formula. Example: NF1 = 3 dB (2.0), G1 = 10 dB (10), NF2 = 10 dB (10) give 2 +
            // 9/10 = 2.9, which is about 4.62 dB.
            double nf12 = nf1 + (nf2 - 1) / g1;
            return 10 * Math.Log10(nf12);
        }

        /// <summary>
        /// Evaluates the cascaded third order intercept induced by
        /// a pair of stages
        /// </summary>
        public double CascadedOIP3_dBm(RfComponentBase stage2, double freq_Hz, RFParameterPathSet parameters) {
            // Compute OIP3_dBm
            double p1_dBm = OIP3_dBm(freq_Hz, parameters);
            double p2_dBm = stage2.OIP3_dBm(freq_Hz, parameters);
            double g2_dB = stage2.Gain_dB(freq_Hz, parameters);

            // Converts dBm to watts: 10^(p/10) mW divided by 1000.
            double p1 = Math.Exp(ms_Ln10 * p1_dBm / 10) / 1000;
            double p2 = Math.Exp(ms_Ln10 * p2_dBm / 10) / 1000;
            double g2 = Math.Exp(ms_Ln10 * (g2_dB) / 10);
            // The first stage's OIP3 is referred to the output through g2, then combined as a
            // reciprocal sum. An infinite p2 leaves g2*p1.
            double p12 = 1.0 / (1.0 / (g2 * p1) + 1.0 / p2);
            return 10 * Math.Log10(p12 * 1000);
        }

        /// <summary>
        /// XmlIgnore has no effect on a private field; the serializer skips private fields anyway.
        /// </summary>
        [XmlIgnore]
        private bool m_Bound = false;

        /// <summary>
        /// Evaluates the Noise figure in dB of this RF Component at the given frequency
        /// </summary>
        public abstract double NoiseFigure_dB(double freq_Hz, RFParameterPathSet parameters);

        /// <summary>
        /// Evaluates the OIP3 in dBm of this RF Component at the given frequency
        /// </summary>
        public abstract double OIP3_dBm(double freq_Hz, RFParameterPathSet parameters);

        /// <summary>
        /// Identifies this component; useful when deserializing and further
        /// need to refer to this component.
        /// </summary>
        [XmlAttribute]
        public virtual string Name {
            get;
            set;
        }

        /// <summary>
        /// Obtains a list of possible full parameter names to RF Parameters
        /// that are used to parametrize this instance of RfComponentBase
        /// </summary>
        /// <remarks>
        /// This implementation returns an empty list, since this class has no
        /// RF Parameters.
        /// </remarks>
        public virtual List<LinkedList<string>> GetParameterNames() {
            return new List<LinkedList<string>>();
        }

        public void Bind(RFModelStore parent) {
            // Guards against binding twice when a component is shared by several chains or models.
            if (!m_Bound) {
                DoBind(parent);
            }
            // The flag is set even if DoBind threw, so a failed bind is never retried.
            m_Bound = true;
        }

        protected virtual void DoBind(RFModelStore parent) {
        }

        /// <summary>
        /// Keeps only paths whose first segment equals this component's Name, and strips that
        /// segment. Example: "chain/att" becomes "att" for children.
        /// </summary>
        protected RFParameterPathSet FilterParameters(RFParameterPathSet parameters) {
            RFParameterPathSet result = new RFParameterPathSet();
            if (parameters == null) {
                return result;
            }
            foreach (RFParameterPath path in parameters.Keys) {
                // A single-segment path names only this component and leaves nothing for children.
                if (path.Current == Name && !path.IsFinal) {
                    result[path.Child] = parameters[path];
                }
            }
            return result;
        }
    }

    #endregion
}
