using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace Agilent.Physics.RFModeling {
    /// <summary>
    /// An RF model made of an RF Component and parameters
    /// </summary>
    /// <remarks>
    /// <para>
    /// RF Components can be shared among models, and can have default
    /// parameters specified.
    /// </para>
    /// <para>
    /// We need to specify the parameter names against which each value should
    /// be matched within the RF Component, since the RF Component may be driven
    /// by a frequency, or be independant of frequency.
    /// </para>
    /// </remarks>
    public class RFModel {

        public RFModel() {
            this.m_Component = null;
            this.m_Parameters = new RFParameterPathSet();
            m_ComponentName = null;
            m_Paths = new Dictionary<string, RFParameterPath>();
            m_Compounds = new Dictionary<string, Dictionary<object, RFState>>();
        }

        /// <value>
        /// Parameters of this model
        /// </value>
        [XmlElement("Parameter")]
        public ParameterMapping[] ParameterMappings {
            get {
                ParameterMapping[] parameterMappings = new ParameterMapping[m_Paths.Count];

                int index = 0;
                foreach (KeyValuePair<string, RFParameterPath> pair in m_Paths) {
                    // A path with no stored default is written out as 0.0.
                    object oDefaultValue = 0.0; //default
                    if (m_Parameters.ContainsKey(pair.Value)) {
                        oDefaultValue = m_Parameters[pair.Value];
                    }
                    parameterMappings[index++] = new ParameterMapping(pair.Key,
                        oDefaultValue,
                        pair.Value.ToString());
                }

                return parameterMappings;
            }
            set {
                foreach (ParameterMapping pair in value) {
                    RFParameterPath path = new RFParameterPath(pair.Path);
                    m_Paths[pair.Name] = path;
                    // When names are duplicated, the last mapping wins for both the path and its
                    // default.
                    m_Parameters[path] = pair.Default;
                }
            }
        }

        [XmlAttribute]
        public string ComponentName {
            get {
                return m_ComponentName;
            }
            set {
                // Setting the name replaces the component with an unbound proxy, so Bind must run
                // again before evaluation.
                m_Component = new NamedRfComponent(value);
                m_ComponentName = value;
            }
        }

        public void Bind(RFModelStore parent) {
            m_Component.Bind(parent);
        }

        private RFParameterPathSet Named2Pathed(RFState namedParameters) {
            RFParameterPathSet result;
            if (namedParameters != null) {
                result = new RFParameterPathSet();
                foreach (var item in m_Paths) {
                    if (namedParameters.ContainsKey(item.Key)) {
                        result.Add(item.Value, namedParameters[item.Key]);
                    } else {
                        // Throws KeyNotFoundException if the mapping's path has no default stored.
                        result.Add(item.Value, m_Parameters[item.Value]);
                    }
                }
            } else {
                // With a null state the model's own defaults object is passed directly, not a
                // copy.
                result = m_Parameters;
            }
            return result;
        }

        /// <summary>
        /// Evaluates the gain of the in-built RF component at the given
        /// frequency
        /// </summary>
        public double Gain_dB(double freq_Hz, RFState parameters) {
            return m_Component.Gain_dB(freq_Hz, Named2Pathed(parameters));
        }

        /// <summary>
        /// Evaluates the noise-figure of the in-built RF component at the given
        /// frequency
        /// </summary>
        public double NoiseFigure_dB(double freq_Hz, RFState parameters) {
            return m_Component.NoiseFigure_dB(freq_Hz, Named2Pathed(parameters));
        }

        /// <summary>
        /// Evaluates the OIP3 of the in-built RF component at the given
        /// frequency
        /// </summary>
        public double OIP3_dBm(double freq_Hz, RFState parameters) {
            return m_Component.OIP3_dBm(freq_Hz, Named2Pathed(parameters));
        }

        /// <summary>
        /// Evaluates the noise floor, in dBm per Hz, of the in-built RF
        /// component at the given frequency
        /// </summary>
        public double NoiseFloor_dBmPerHz(double freq_Hz, RFState parameters) {
            double noiseFigure_dB = NoiseFigure_dB(freq_Hz, parameters);
            // -173.9752 dBm/Hz is kT at about 290 K. Example: NF = 5 dB gives -168.98 dBm/Hz.
            return -173.9752 + noiseFigure_dB;
        }

        /// <summary>
        /// Returns the RF Component that was linked within this RF Model.
        /// </summary>
        public RfComponentBase GetRFComponent() {
            return m_Component;
        }


        public RFModel Clone() {
            RFModel obj = new RFModel();
            // The component is shared by reference, while the parameters and paths are copied, so
            // state changes on a clone leave the store's model untouched.
            obj.m_Component = this.m_Component;
            obj.m_ComponentName = this.m_ComponentName;
            obj.m_Parameters = new RFParameterPathSet(this.m_Parameters);
            obj.m_Paths = new Dictionary<string, RFParameterPath>(this.m_Paths);
            return obj;
        }

        public class ParameterMapping {
            public ParameterMapping() : this(null, null, null) { }
            public ParameterMapping(string name, object def, string path) {
                this.Name = name;
                this.Default = def;
                this.Path = path;
            }

            [XmlAttribute]
            public string Name;

            /// <summary>
            /// The XML element name decides the type: DefaultValue holds a double, DefaultState a
            /// bool.
            /// </summary>
            [XmlElement("DefaultValue", typeof(Double))]
            [XmlElement("DefaultState", typeof(bool))]
            public object Default;

            [XmlElement]
            public string Path;
        }

        /// <summary>
        /// Evaluates the IIP3 of the in-built RF component at the given
        /// frequency
        /// </summary>
        public double IIP3_dBm(double freq_Hz, RFState parameters) {
            double oip3_dBm = OIP3_dBm(freq_Hz, parameters);
            double gain_dB = Gain_dB(freq_Hz, parameters);
            // Example: OIP3 = 20 dBm with 15 dB gain gives IIP3 = 5 dBm.
            return oip3_dBm - gain_dB;
        }

        private RfComponentBase m_Component;

        private string m_ComponentName;

        private RFParameterPathSet m_Parameters;

        private Dictionary<string, RFParameterPath> m_Paths;

        private Dictionary<string, Dictionary<object, RFState>> m_Compounds;
    }
}
