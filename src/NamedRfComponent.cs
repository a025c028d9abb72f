using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Agilent.Physics.RFModeling {
    /// <summary>
    /// An RfComponent that refers to another RfComponent having a specific name
    /// </summary>
    /// <remarks>
    /// <para>
    /// This is useful when an RF Model depends on an RF Component, but the one
    /// that will be used is not known at the model definition time, but rather
    /// at some later stage.
    /// </para>
    /// <para>
    /// This class is to be used as a RF Model's component. Then, when the RF
    /// Models are loaded, a flag is given to this class to find the real
    /// component within the RF Model Database, so that all other reference to
    /// this class are relayed to the Loaded Component.
    /// </para>
    /// <para>
    /// This is an implementation of the Proxy design pattern.
    /// </para>
    /// </remarks>
    public class NamedRfComponent : RfComponentBase {
        public NamedRfComponent() {
        }

        public NamedRfComponent(String name) {
            Name = name;
        }

        RfComponentBase m_Component;

        /// <summary>
        /// Resolved only once, through Bind. Until then, or if the name is unknown, m_Component is
        /// null.
        /// </summary>
        protected override void DoBind(RFModelStore parent) {
            try {
                m_Component = parent.GetRFComponent(Name);
            } catch (KeyNotFoundException) {
                // This may seem like it hides an error. In that case we should
                // not use the class being loaded through the XmlSerializer,
                // perhaps there is a constructor supporting this, or we would
                // have to use IXmlSerializable. Otherwise, we risk the
                // XmlSerializer substituting another value in our place.
                m_Component = null;
            }
        }

        public override double Gain_dB(double freq_Hz, RFParameterPathSet parameters) {
            // Throws NullReferenceException if Bind was never called or the name was not found in
            // the store.
            return m_Component.Gain_dB(freq_Hz, parameters);
        }

        public override double NoiseFigure_dB(double freq_Hz, RFParameterPathSet parameters) {
            return m_Component.NoiseFigure_dB(freq_Hz, parameters);
        }

        public override double OIP3_dBm(double freq_Hz, RFParameterPathSet parameters) {
            return m_Component.OIP3_dBm(freq_Hz, parameters);
        }
    }
}
