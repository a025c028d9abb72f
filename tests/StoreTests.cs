using Agilent.Physics.RFModeling;
using Xunit;

namespace RFModeling.Tests {
    public class StoreTests {
        private const double FREQ_Hz = 1.5e9;

        /// <summary>
        /// example/store.xml at 1.5 GHz with the model's defaults (Attenuation 0, LnaOn true):
        /// InputAtten -0.5 dB (NF 0.5, OIP3 inf), Lna 20 + (16 - 20) * 0.5 = 18 dB (NF 2, OIP3 25),
        /// Mixer -6 dB (NF 8, OIP3 15).
        /// Gain = -0.5 + 18 - 6 = 11.5 dB.
        /// F = 10^0.05 + (10^0.2 - 1) / 10^-0.05 + (10^0.8 - 1) / 10^1.75
        ///   = 1.122018 + 0.656261 + 0.094419 = 1.872698, NF = 10 log10 F = 2.724679 dB.
        /// The LNA's OIP3 is referred to the output through the mixer: 316.2278 mW * 10^-0.6 =
        /// 79.43282 mW; 1/OIP3 = 1/79.43282 + 1/31.62278 = 0.0125893 + 0.0316228 = 0.0442121,
        /// OIP3 = 22.61828 mW = 13.54460 dBm.
        /// </summary>
        [Fact]
        public void LoadsTheExampleStoreAndEvaluatesItsModel() {
            RFModelStore store = RFModelStore.Deserialize("store.xml");
            store.Bind();
            RFModel model = store.GetRFModel("Receiver");

            Assert.Equal(11.5, model.Gain_dB(FREQ_Hz, null), 9);
            Assert.Equal(2.724679, model.NoiseFigure_dB(FREQ_Hz, null), 5);
            Assert.Equal(13.54460, model.OIP3_dBm(FREQ_Hz, null), 4);
        }
    }
}
