using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Agilent.Physics.RFModeling;
using Agilent.Physics.RFModeling.AutoRanging;
using Xunit;

namespace RFModeling.Tests {
    /// <summary>
    /// The example store (example/store.xml) at 1.5 GHz: InputAtten has a -0.5 dB table and loses
    /// its "Attenuation" too (NF = loss, OIP3 inf); LnaSwitch ("LnaOn") picks Lna, 20 + (16 - 20)
    /// * 0.5 = 18 dB, NF 2, OIP3 25, or Bypass, -1 dB, NF 1, OIP3 inf; Mixer is -6 dB, NF 8, OIP3 15.
    /// Defaults: Attenuation 0, LnaOn true.
    /// </summary>
    public class StoreTests {
        private const double FREQ_Hz = 1.5e9;

        private static RFModelStore LoadStore() {
            RFModelStore store = RFModelStore.Deserialize("store.xml");
            store.Bind();
            return store;
        }

        private static RFState State(double attenuation_dB, bool lnaOn) {
            return new RFState { { "Attenuation", attenuation_dB }, { "LnaOn", lnaOn } };
        }

        /// <summary>
        /// Gain = -0.5 + 18 - 6 = 11.5 dB.
        /// F = 10^0.05 + (10^0.2 - 1) / 10^-0.05 + (10^0.8 - 1) / 10^1.75
        ///   = 1.122018 + 0.656261 + 0.094419 = 1.872698, NF = 10 log10 F = 2.724679 dB.
        /// The LNA's OIP3 is referred to the output through the mixer: 316.2278 mW * 10^-0.6 =
        /// 79.43282 mW; 1/OIP3 = 1/79.43282 + 1/31.62278 = 0.0125893 + 0.0316228 = 0.0442121,
        /// OIP3 = 22.61828 mW = 13.54460 dBm.
        /// </summary>
        [Fact]
        public void LoadsTheExampleStoreAndEvaluatesItsModel() {
            RFModel model = LoadStore().GetRFModel("Receiver");

            Assert.Equal(11.5, model.Gain_dB(FREQ_Hz, null), 9);
            Assert.Equal(2.724679, model.NoiseFigure_dB(FREQ_Hz, null), 5);
            Assert.Equal(13.54460, model.OIP3_dBm(FREQ_Hz, null), 4);
        }

        /// <summary>
        /// Attenuation 10, LnaOn false: gain = -0.5 - 10 - 1 - 6 = -17.5 dB. The first two stages
        /// are passive (NF = loss, 11.5 dB), so F = 10^1.15 + (10^0.8 - 1) / 10^-1.15 = 10^1.95:
        /// NF = 19.5 dB; OIP3 = the mixer's 15 dBm; IIP3 = 15 + 17.5 = 32.5 dBm; noise floor =
        /// -173.9752 + 19.5 = -154.4752 dBm/Hz. A state holding only Attenuation 10 keeps the LNA
        /// on: 11.5 - 10 = 1.5 dB; one holding only LnaOn false keeps 0 dB: -0.5 - 1 - 6 = -7.5 dB.
        /// </summary>
        [Fact]
        public void StateReachesComponentsThroughMappingsAndMissingNamesTakeDefaults() {
            RFModel model = LoadStore().GetRFModel("Receiver");
            RFState state = State(10.0, false);

            Assert.Equal(-17.5, model.Gain_dB(FREQ_Hz, state), 9);
            Assert.Equal(19.5, model.NoiseFigure_dB(FREQ_Hz, state), 9);
            Assert.Equal(15.0, model.OIP3_dBm(FREQ_Hz, state), 9);
            Assert.Equal(32.5, model.IIP3_dBm(FREQ_Hz, state), 9);
            Assert.Equal(-154.4752, model.NoiseFloor_dBmPerHz(FREQ_Hz, state), 9);

            Assert.Equal(1.5, model.Gain_dB(FREQ_Hz, new RFState { { "Attenuation", 10.0 } }), 9);
            Assert.Equal(-7.5, model.Gain_dB(FREQ_Hz, new RFState { { "LnaOn", false } }), 9);
        }

        /// <summary>
        /// A bare component gets a model with no mappings: Mixer is -6 dB, and LnaSwitch falls back
        /// to its own DefaultState (false), the -1 dB bypass.
        /// </summary>
        [Fact]
        public void GetsModelsOfComponentsByNameAndRejectsUnknownNames() {
            RFModelStore store = LoadStore();

            Assert.Equal(-6.0, store.GetRFModel("Mixer").Gain_dB(FREQ_Hz, null), 9);
            Assert.Equal(-1.0, store.GetRFModel("LnaSwitch").Gain_dB(FREQ_Hz, null), 9);
            Assert.Throws<KeyNotFoundException>(() => store.GetRFModel("Nothing"));
        }

        /// <summary>
        /// Input -17.5 dBm. Mixer input = -17.5 + gain: 11.5 dB (Att 0, LNA on) gives -6 dBm and is
        /// dropped; 7.5 dB (Att 4) gives exactly -10 dBm and stays; 3.5 dB (Att 8) and -7.5 dB
        /// (bypass) stay. Noise figures: 6.724679 (Att 4), 10.724679 (Att 8), 9.5 (bypass), so
        /// NoiseFloor picks Att 4.
        /// WcdmaAclr: signal = -20.5 dBm, spread over 3.84 MHz (65.843 dB): -86.343 dBm/Hz.
        /// noise = -173.9752 + NF - 0.5 + 86.343; IM3 = -15.95 + 2 (-20.5 - IIP3) - 2; spur -71.5.
        ///   Att 4: noise -81.407, IIP3 13.5446 - 7.5 = 6.0446, IM3 -71.039, sum -68.048 dB.
        ///   Att 8: noise -77.407, IIP3 10.0446, IM3 -79.039, sum -69.938 dB.
        ///   bypass: noise -78.632, IIP3 15 + 7.5 = 22.5, IM3 -103.95, sum -70.730 dB: the least.
        /// With a 0 dBm input, even the bypass (-7.5 dBm) overdrives the mixer: no pick.
        /// </summary>
        [Fact]
        public void AutoRangeKeepsTheMixerAtOrBelowMinus10dBmAndPicksTheLeastScore() {
            RFModel model = LoadStore().GetRFModel("Receiver");
            RFState att0 = State(0.0, true), att4 = State(4.0, true), att8 = State(8.0, true);
            RFState bypass = State(0.0, false);
            var candidates = new List<IRFStateContainer> { att0, att4, att8, bypass };

            Assert.Same(att4, model.AutoRange(FREQ_Hz, -17.5, RangingMode.NoiseFloor, candidates));
            Assert.Same(bypass, model.AutoRange(FREQ_Hz, -17.5, RangingMode.WcdmaAclr, candidates));
            Assert.Null(model.AutoRange(FREQ_Hz, 0.0, RangingMode.NoiseFloor, candidates));
        }

        [Fact]
        public void WritesTheStoreBackAsXmlAndReadsTheSameFigures() {
            var serializer = new XmlSerializer(typeof(RFModelStore));
            var xml = new StringWriter();
            serializer.Serialize(xml, LoadStore());

            XElement lna = XDocument.Parse(xml.ToString()).Root.Elements("Component")
                .Single(c => (string)c.Attribute("Name") == "Lna");
            Assert.Null(lna.Element("NoiseFigure_dB").Attribute("Frequency"));
            Assert.Equal(new[] { "1000000000", "2000000000" },
                lna.Elements("Gain_dB").Select(g => (string)g.Attribute("Frequency")));

            var store = (RFModelStore)serializer.Deserialize(new StringReader(xml.ToString()));
            store.Bind();
            RFModel model = store.GetRFModel("Receiver");
            Assert.Equal(11.5, model.Gain_dB(FREQ_Hz, null), 9);
            Assert.Equal(2.724679, model.NoiseFigure_dB(FREQ_Hz, null), 5);
            Assert.Equal(13.54460, model.OIP3_dBm(FREQ_Hz, null), 4);
            Assert.Equal(-17.5, model.Gain_dB(FREQ_Hz, State(10.0, false)), 9);
        }
    }
}
