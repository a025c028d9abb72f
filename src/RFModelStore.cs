/*
 * Holds RF components and RF models keyed by name, loaded from XML through one shared
 * XmlSerializer. The Components setter keys each component by its Name and the Models setter keys
 * each model by its ComponentName, so after deserialization Bind must run before evaluation for
 * NamedRfComponent proxies to resolve their targets in this store. GetRFModel then hands out a
 * clone of a stored model, or wraps a bare component in a new model bound on the spot.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace Agilent.Physics.RFModeling {

    /// <summary>
    /// Represents a set of RF Components and RF Models that use them.
    /// </summary>
    public class RFModelStore {

        /// <summary>
        /// Loads an RF Model DataBase from an XML file.
        /// </summary>
        /// <param name="path">The path of the file containing the serialized RF Model Database</param>
        public static RFModelStore Deserialize(string path) {
            // Double-checked creation: the serializer is built once and reused by every later
            // call, and the second test inside the lock keeps two concurrent first callers from
            // both constructing one.
            if (sm_Serializer == null) {
                lock (sm_SerializerSync) {
                    if (sm_Serializer == null) {
                        sm_Serializer = new XmlSerializer(typeof(RFModelStore));
                    }
                }
            }

            // The file is opened read-only and the stream is disposed once deserialization returns
            // or throws.
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read)) {
                return (RFModelStore)sm_Serializer.Deserialize(fs);
            }
        }

        private static XmlSerializer sm_Serializer = null;
        private static object sm_SerializerSync = new object();

        /// <summary>
        /// Initialize an instance of an RFModelStore
        /// </summary>
        public RFModelStore() {
            m_Components = new Dictionary<string, RfComponentBase>();
            m_Models = new Dictionary<string, RFModel>();
        }

        /// <value>List of RF Components that are stored in this database</value>
        [XmlElement("Component")]
        public RfComponentBase[] Components {
            get {
                // Returns a fresh array copy, so editing the returned array does not change the
                // store.
                RfComponentBase[] arrayOfComponents = new RfComponentBase[m_Components.Count];
                m_Components.Values.CopyTo(arrayOfComponents, 0);

                return arrayOfComponents;
            }
            set {
                // Replaces the whole content; a later component with the same Name overwrites an
                // earlier one, and a null Name makes the dictionary throw.
                m_Components.Clear();

                for (int i = 0; i < value.Length; ++i) {
                    m_Components[value[i].Name] = value[i];
                }
            }
        }

        /// <value>List of RF Models that are stored in this database</value>
        [XmlElement("Model")]
        public RFModel[] Models {
            get {
                RFModel[] arrayOfModels = new RFModel[m_Models.Count];
                m_Models.Values.CopyTo(arrayOfModels, 0);
                return arrayOfModels;
            }
            set {
                m_Models.Clear();
                for (int i = 0; i < value.Length; ++i) {
                    // Models are keyed by their ComponentName, so two models over the same
                    // component leave only the last one.
                    m_Models[value[i].ComponentName] = value[i];
                }
            }
        }

        public void Bind() {
            // Components are bound before models; RfComponentBase.Bind runs DoBind once per
            // instance, so shared components and repeated calls to this method do not rebind.
            foreach (KeyValuePair<string, RfComponentBase> pair in m_Components) {
                pair.Value.Bind(this);
            }
            foreach (KeyValuePair<string, RFModel> pair in m_Models) {
                pair.Value.Bind(this);
            }
        }

        internal RfComponentBase GetRFComponent(string name) {
            if (m_Components.ContainsKey(name)) {
                return m_Components[name];
            } else {
                KeyNotFoundException ex = new KeyNotFoundException("Unknown RF Component \"" + name + "\"");
                // The known names travel in the exception's Data to help diagnose a misspelt
                // reference.
                ex.Data["Known RF Components"] = new List<string>(m_Components.Keys);
                throw ex;
            }
        }

        public RFModel GetRFModel(string name) {
            if (m_Models.ContainsKey(name)) {
                // The clone copies the parameter tables but shares the component instance with the
                // stored model.
                return m_Models[name].Clone();
            } else if (m_Components.ContainsKey(name)) {
                // Setting ComponentName creates a NamedRfComponent proxy, which Bind then resolves
                // against this store.
                RFModel model = new RFModel();
                model.ComponentName = name;
                model.Bind(this);
                return model;
            } else {
                KeyNotFoundException ex = new KeyNotFoundException("Unknown RF Model \"" + name + "\"");
                ex.Data["Known RF Models"] = new List<string>(m_Components.Keys);
                throw ex;

            }
        }


        #region Private Members

        private Dictionary<string, RfComponentBase> m_Components;
        private Dictionary<string, RFModel> m_Models;
        #endregion
    }
}
