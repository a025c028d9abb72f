using System.Collections.Generic;
using System.Xml.Serialization;

namespace Agilent.Physics.RFModeling {
    /// <summary>
    /// An RF Component that represents a chain of RF Components, at the same
    /// frequency
    /// </summary>
    /// <remarks>
    /// This class is stateless, so it can be reused in several different RF Models.
    /// </remarks>
    public class RfComponentChain : RfComponentBase {

        /// <summary>
        /// The chain of RF Components made of member Components in order.
        /// </summary>
        private System.Collections.Generic.List<RfComponentBase> m_Elements;

        /// <summary>
        /// Constructs an empty RfComponentChain
        /// </summary>
        public RfComponentChain() {
            this.m_Elements = new List<RfComponentBase>();
        }

        public RfComponentBase this[int index] {
            get {
                return this.m_Elements[index];
            }
            set {
                this.m_Elements[index] = value;
            }
        }

        /// <value>
        /// The chain of RF components.
        /// </value>
        [XmlArrayItem("Component")]
        public List<RfComponentBase> Elements {
            get {
                return this.m_Elements;
            }
            set {
                this.m_Elements = value;
            }
        }

        /// <value>
        /// The number of Components in this chain
        /// </value>
        public int Count {
            get {
                return m_Elements.Count;
            }
        }

        /// <summary>
        /// Appends a new component to this chain at the end
        /// </summary>
        public void Add(RfComponentBase component) {
            m_Elements.Add(component);
        }



        protected override void DoBind(RFModelStore parent) {
            foreach (RfComponentBase component in m_Elements) {
                component.Bind(parent);
            }
        }

        public override double Gain_dB(double freq_Hz, RFParameterPathSet parameters) {
            RFParameterPathSet localParameters = FilterParameters(parameters);

            double gain = 0;
            for (int i = 0; i < m_Elements.Count; ++i) {
                gain += m_Elements[i].Gain_dB(freq_Hz, localParameters);
            }
            return gain;
        }

        public override double NoiseFigure_dB(double freq_Hz, RFParameterPathSet parameters) {
            RFParameterPathSet localParameters = FilterParameters(parameters);
            // Starts from an ideal stage (0 dB gain, 0 dB NF), so the first iteration yields
            // exactly the first element's values.
            RfComponentBase cumul = new FlatRfComponent();

            for (int i = 0; i < m_Elements.Count; ++i) {
                RfComponentBase stage2 = m_Elements[i];
                double cumulGain_dB = cumul.CascadedGain_dB(stage2, freq_Hz, localParameters);
                double cumulNoiseFigure_dB = cumul.CascadedNoiseFigure_dB(stage2, freq_Hz, localParameters);
                // The running gain must be carried forward, because each next stage's noise is
                // divided by the total gain before it.
                cumul = new FlatRfComponent(cumulGain_dB, cumulNoiseFigure_dB, double.PositiveInfinity);
            }
            // An empty chain reports 0 dB.
            return cumul.NoiseFigure_dB(freq_Hz, localParameters);
        }

        public override double OIP3_dBm(double freq_Hz, RFParameterPathSet parameters) {
            // Compute cumulative OIP3 stage by stage
            RFParameterPathSet localParameters = FilterParameters(parameters);
            RfComponentBase cumul = new FlatRfComponent();

            for (int i = 0; i < m_Elements.Count; ++i) {
                RfComponentBase stage2 = m_Elements[i];
                double cumulGain_dB = cumul.CascadedGain_dB(stage2, freq_Hz, localParameters);
                double cumulOIP3_dBm = cumul.CascadedOIP3_dBm(stage2, freq_Hz, localParameters);
                // NF is irrelevant here; only the cumulative gain and OIP3 feed the next step.
                cumul = new FlatRfComponent(cumulGain_dB, 0, cumulOIP3_dBm);
            }
            // An empty chain reports an infinite OIP3.
            return cumul.OIP3_dBm(freq_Hz, localParameters);

        }
    }
}
