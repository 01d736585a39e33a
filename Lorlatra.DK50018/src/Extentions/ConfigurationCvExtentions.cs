/*
 * Maps a ConfigurationModel, or one AddressOutputModel, onto decoder CV values keyed by CvType,
 * then turns them into lists of CvPack or a raw byte array. ToCvConfiguration builds the full set
 * in a fixed order: address CVs, global signal timing CVs, per-signal CVs, then per-address-output
 * CVs, all resolved through the static lookup tables at the bottom of the class.
 * ToCvConfigurationLive writes only the per-output subset chosen by a configuration type, and the
 * pack and byte-array methods are thin wrappers over these two builders. The lookup tables are
 * shared static state that is never modified here. A model value missing from a table makes the
 * Dictionary indexer throw KeyNotFoundException.
 */
using Lorlatra.Layout.Models;
using Lorlatra.DK50018.Configuration;
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.Types;
using System.Collections.Generic;

namespace Lorlatra.DK50018.Extentions
{
    /// <summary>
    /// ConfigurationCvExtentions class to map the <see cref="ConfigurationModel"/> to <see cref="IDictionary{CvType, byte}"/> and <see cref="byte[]"/>
    /// </summary>
    public static class ConfigurationCvExtentions
    {
        #region Constant Fields

        /// <summary>
        /// Light level given to every output that belongs to a configured signal in
        /// ToCvConfiguration; the address-output loop later in the same method can overwrite it
        /// with that output's own configuration byte.
        /// </summary>
        private const int DEFAULT_SIGNAL_LIGHT = 15;

        #endregion

        #region Methods

        /// <summary>
        /// Converts the <see cref="ConfigurationModel"/> to a <see cref="CvConfiguration"/>
        /// </summary>
        /// <param name="configuration"><see cref="ConfigurationModel"/></param>
        /// <returns><see cref="CvConfiguration"/></returns>
        public static CvConfiguration ToCvConfiguration(this ConfigurationModel configuration)
        {
            // Collects CV values by CvType. The indexer is both read and written below, so the +=
            // steps build on whatever value this object already holds for that CV.
            var cvConfiguration = new CvConfiguration();
            // The cast keeps only the low 8 bits of the decoder address; for example, 300 becomes
            // 44 in the short address CV.
            cvConfiguration[CvType.ShortAddress] = (byte)configuration.DecoderAddress;

            // With a decoder address of 0, the two locomotive long-address CVs and the
            // configuration data CV are not written at all, so they keep whatever value
            // CvConfiguration starts them with.
            if (configuration.DecoderAddress != 0)
            {
                cvConfiguration[CvType.LongAddressLocomotiveHight] = (byte)(configuration.DecoderAddress);
                cvConfiguration[CvType.LongAddressLocomotiveLow] = (byte)(configuration.DecoderAddress >> 8);
                // Only AddressType is set in the initializer, and the explicit conversion of
                // ConfigurationData turns it into the single byte stored in the CV.
                cvConfiguration[CvType.ConfiguratonData] = (byte)new ConfigurationData { AddressType = configuration.AddressType };
            }

            // The start address is split across two CVs: the bits above the lowest 8 go to the
            // high CV and the low 8 bits go to the low CV. A start address of 1025 yields 4 and 1;
            // bits above the second byte are dropped by the byte cast.
            cvConfiguration[CvType.LongAddressHigh] = (byte)(configuration.StartAddress >> 8);
            cvConfiguration[CvType.LongAddressLow] = (byte)configuration.StartAddress;
            cvConfiguration[CvType.BaseAddressZ21RocoOrRCN213] = (byte)configuration.IsBaseAddressZ21Roco;

            // These five global signal timing values are assigned without a cast, so they are
            // copied unchanged into their CVs.
            cvConfiguration[CvType.DarkTime] = configuration.SignalConfiguration.DarkTime;
            cvConfiguration[CvType.NightModeDimming] = configuration.SignalConfiguration.NightModeDimming;
            cvConfiguration[CvType.PwmPeriod] = configuration.SignalConfiguration.PwmPeriod;
            cvConfiguration[CvType.FadeSpeed] = configuration.SignalConfiguration.FadeSpeed;
            cvConfiguration[CvType.FlashingSpeed] = configuration.SignalConfiguration.FlashingSpeed;

            // Signals are processed before address outputs. This order matters because both loops
            // can write the same OutputConfiguration CVs, and the later write wins.
            foreach (SignalModel signal in configuration.Signals)
            {
                // The signal's output group picks one of four Signal CVs, which stores the signal
                // type; if two signals share an output group, the later one's type remains.
                CvType signalCv = OutputGroupSignalCVs[signal.OutputGroup];
                cvConfiguration[signalCv] = (byte)signal.SignalType;

                // Uses += so that several signals sharing an address group add their output-group
                // values into the same map CV instead of overwriting each other.
                CvType signalMapCv = SignalMapCVs[signal.AddressGroup];
                cvConfiguration[signalMapCv] += (byte)signal.OutputGroup;

                // Each output group covers four consecutive outputs (for example, Group2 is
                // outputs 5 to 8). Every one of them receives the default signal output
                // configuration: light 15 with fade enabled.
                foreach (OutputType outputType in SignalOutputGroups[signal.OutputGroup])
                {
                    CvType outputCv = OutputConfigurationCVs[outputType];
                    cvConfiguration[outputCv] = (byte)new OutputConfiguration { Light = DEFAULT_SIGNAL_LIGHT, FadeEffect = true };
                }
            }

            // For each address output, one bit is added to an on or off map CV, and the output's
            // fade, flash, configuration and pulse CVs are set. The same selection logic is
            // repeated in ToCvPacks for a single AddressOutputModel, so any change here has to be
            // mirrored there.
            foreach (AddressOutputModel addressOutput in configuration.AddressOutputs)
            {
                CvType addressOnOffCv;
                // Green selects the On tables and every other command selects the Off tables.
                // Outputs 1 to 8 use the A tables and outputs 9 to 16 use the B tables, and the
                // address then picks the CV within that table.
                if (addressOutput.AddressCommand == AddressCommandType.Green)
                {
                    if (OutputGroups[addressOutput.Output] == OutputAddressGroupType.GroupA)
                        addressOnOffCv = AddressOnACVs[addressOutput.Address];
                    else
                        addressOnOffCv = AddressOnBCVs[addressOutput.Address];
                }
                else
                {
                    if (OutputGroups[addressOutput.Output] == OutputAddressGroupType.GroupA)
                        addressOnOffCv = AddressOffACVs[addressOutput.Address];
                    else
                        addressOnOffCv = AddressOffBCVs[addressOutput.Address];
                }

                // Adds the output's bit within its group of eight. For example, Output3 on
                // Address5 with Green adds 0x04 to FmapOnA5, while Output11 with the same address
                // and command adds 0x04 to FmapOnB5.
                cvConfiguration[addressOnOffCv] += OutputMasks[addressOutput.Output];

                // These four per-output CVs are plain assignments, so if the same output appears
                // in several address outputs, the last one in the list decides their values.
                CvType outputFadeCv = OutputFadeCVs[addressOutput.Output];
                cvConfiguration[outputFadeCv] = addressOutput.OutputConfiguration.FadeSpeed;

                CvType outputFlashingCv = OutputFlashingCVs[addressOutput.Output];
                cvConfiguration[outputFlashingCv] = addressOutput.OutputConfiguration.FlashSpeed;

                // Overwrites any default written for this output by the signal loop above, since
                // both target the same OutputConfiguration CV.
                CvType outputCv = OutputConfigurationCVs[addressOutput.Output];
                cvConfiguration[outputCv] = addressOutput.OutputConfiguration.ToValue();

                CvType outputPulseCv = OutputPulseCVs[addressOutput.Output];
                cvConfiguration[outputPulseCv] = addressOutput.OutputConfiguration.PulseSpeed;
            }

            return cvConfiguration;
        }

        /// <summary>
        /// Converts the <see cref="ConfigurationModel"/> to a <see cref="CvLiveConfiguration"/>
        /// </summary>
        /// <param name="configuration"><see cref="ConfigurationModel"/></param>
        /// <param name="configurationType">The ConfigurationType to retrieve</param>
        /// <returns><see cref="CvLiveConfiguration"/></returns>
        public static CvLiveConfiguration ToCvConfigurationLive(this ConfigurationModel configuration, int configurationType)
        {
            // The configuration type is also handed to CvLiveConfiguration and then chooses which
            // per-output CVs are filled: 0 writes output configuration, 1 writes fade and flash
            // speed, 2 writes pulse time, and 3 writes all four. Any other value adds no CVs here.
            var cvLiveConfiguration = new CvLiveConfiguration(configurationType);

            // Type 0 is checked in a separate if, ahead of the else-if chain for 1 to 3; since the
            // values are distinct, at most one branch runs per call.
            if (configurationType == 0)
            {
                foreach (var addressOutput in configuration.AddressOutputs)
                {
                    var outputCv = OutputConfigurationCVs[addressOutput.Output];
                    cvLiveConfiguration[outputCv] = addressOutput.OutputConfiguration.ToValue();
                }
            }

            if (configurationType == 1)
            {
                foreach (var addressOutput in configuration.AddressOutputs)
                {
                    var outputFadeCv = OutputFadeCVs[addressOutput.Output];
                    cvLiveConfiguration[outputFadeCv] = addressOutput.OutputConfiguration.FadeSpeed;

                    var outputFlashingCv = OutputFlashingCVs[addressOutput.Output];
                    cvLiveConfiguration[outputFlashingCv] = addressOutput.OutputConfiguration.FlashSpeed;
                }
            }
            else if (configurationType == 2)
            {
                foreach (var addressOutput in configuration.AddressOutputs)
                {
                    var outputPulseCv = OutputPulseCVs[addressOutput.Output];
                    cvLiveConfiguration[outputPulseCv] = addressOutput.OutputConfiguration.PulseSpeed;
                }
            }
            else if (configurationType == 3)
            {
                // Type 3 writes the same four per-output CVs as the address-output loop of
                // ToCvConfiguration, but without the on/off map bits or any signal and address
                // CVs.
                foreach (var addressOutput in configuration.AddressOutputs)
                {
                    var outputFadeCv = OutputFadeCVs[addressOutput.Output];
                    cvLiveConfiguration[outputFadeCv] = addressOutput.OutputConfiguration.FadeSpeed;

                    var outputFlashingCv = OutputFlashingCVs[addressOutput.Output];
                    cvLiveConfiguration[outputFlashingCv] = addressOutput.OutputConfiguration.FlashSpeed;

                    var outputCv = OutputConfigurationCVs[addressOutput.Output];
                    cvLiveConfiguration[outputCv] = addressOutput.OutputConfiguration.ToValue();

                    var outputPulseCv = OutputPulseCVs[addressOutput.Output];
                    cvLiveConfiguration[outputPulseCv] = addressOutput.OutputConfiguration.PulseSpeed;
                }
            }

            return cvLiveConfiguration;
        }

        /// <summary>
        /// Converts the <see cref="ConfigurationModel"/> to a <see cref="IList{CvPack}"/>
        /// </summary>
        /// <param name="configuration"><see cref="ConfigurationModel"/></param>
        /// <param name="configurationType">The ConfigurationType to retrieve</param>
        /// <returns><see cref="IList{CvPack}"/></returns>
        public static IList<CvPack> ToCvPacksLive(this ConfigurationModel configuration, int configurationType) =>
            configuration.ToCvConfigurationLive(configurationType).ToCvList();

        /// <summary>
        /// Converts the <see cref="ConfigurationModel"/> to a <see cref="IList{CvPack}"/>
        /// </summary>
        /// <param name="configuration"><see cref="ConfigurationModel"/></param>
        /// <returns><see cref="IList{CvPack}"/></returns>
        public static IList<CvPack> ToCvPacks(this ConfigurationModel configuration) =>
            configuration.ToCvConfiguration().ToCvList();

        /// <summary>
        /// Converts the <see cref="ConfigurationModel"/> to a <see cref="byte[]"/> without addresses
        /// </summary>
        /// <param name="configuration"><see cref="ConfigurationModel"/></param>
        /// <returns><see cref="byte[]"/></returns>
        public static byte[] ToByteArrayWOAddress(this ConfigurationModel configuration)
        {
            // The array holds CV numbers 49 through 253, one byte each, at index CV number minus
            // 49. Positions with no CV in the configuration stay 0, because new byte arrays are
            // zero-filled.
            var rawCvConfiguration = new byte[205];
            // Builds the full configuration first, so this array carries exactly the values
            // ToCvConfiguration produces, including the accumulated map bits.
            var configurationCvs = configuration.ToCvConfiguration();
            foreach (var cvPair in configurationCvs)
            {
                // CVs numbered below 49 are skipped, which keeps them out of this image; CV 49
                // lands at index 0 and CV 60 at index 11. Every CvType written must stay at or
                // below 253, or the index falls outside the 205-byte array and throws
                // IndexOutOfRangeException.
                if ((int)cvPair.Key >= 49)
                    rawCvConfiguration[(int)cvPair.Key - 49] = cvPair.Value;

            }
            return rawCvConfiguration;
        }

        /// <summary>
        /// Converts the <see cref="AddressOutputModel"/> to a <see cref="IList{CvPack}"/>
        /// </summary>
        /// <param name="addressOutput"><see cref="AddressOutputModel"/></param>
        /// <returns><see cref="IList{CvPack}"/></returns>
        public static IList<CvPack> ToCvPacks(this AddressOutputModel addressOutput)
        {
            // Holds the five CVs for this one output. Because the dictionary starts empty, the
            // on/off map CV gets only this output's bit, not the bits of other outputs that
            // ToCvConfiguration would add to the same CV.
            IDictionary<CvType, byte> configData = new Dictionary<CvType, byte>();

            CvType addressOnOffCv;
            // Same table choice as in ToCvConfiguration: the Green command picks On over Off, the
            // output's group picks the A or B table, and the address picks the entry.
            if (addressOutput.AddressCommand == AddressCommandType.Green)
            {
                if (OutputGroups[addressOutput.Output] == OutputAddressGroupType.GroupA)
                    addressOnOffCv = AddressOnACVs[addressOutput.Address];
                else
                    addressOnOffCv = AddressOnBCVs[addressOutput.Address];
            }
            else
            {
                if (OutputGroups[addressOutput.Output] == OutputAddressGroupType.GroupA)
                    addressOnOffCv = AddressOffACVs[addressOutput.Address];
                else
                    addressOnOffCv = AddressOffBCVs[addressOutput.Address];
            }

            // Dictionary.Add throws ArgumentException when the key is already present, so the five
            // CVs chosen in this method have to be distinct.
            configData.Add(addressOnOffCv, OutputMasks[addressOutput.Output]);

            CvType outputFadeCv = OutputFadeCVs[addressOutput.Output];
            configData.Add(outputFadeCv, addressOutput.OutputConfiguration.FadeSpeed);

            CvType outputFlashingCv = OutputFlashingCVs[addressOutput.Output];
            configData.Add(outputFlashingCv, addressOutput.OutputConfiguration.FlashSpeed);

            CvType outputCv = OutputConfigurationCVs[addressOutput.Output];
            configData.Add(outputCv, addressOutput.OutputConfiguration.ToValue());

            CvType outputPulseCv = OutputPulseCVs[addressOutput.Output];
            configData.Add(outputPulseCv, addressOutput.OutputConfiguration.PulseSpeed);

            var packs = new List<CvPack>();
            // Each CV becomes its own single-value CvPack with action type LR, so a caller gets
            // five packs for one address output.
            foreach (var cvPair in configData)
            {
                // StartAddress is the CV number cast to byte, so only its low 8 bits are kept.
                packs.Add(new CvPack
                {
                    ActionType = Layout.Types.CvActionType.LR,
                    StartAddress = (byte)cvPair.Key,
                    Values = new byte[] { cvPair.Value },
                });
            }
            return packs;
        }

        /// <summary>
        /// Combines the five output settings into one byte through the explicit conversion of
        /// OutputConfiguration. ToCvConfiguration, ToCvConfigurationLive and the single-output
        /// ToCvPacks all use it, so the output configuration CV is encoded the same way everywhere.
        /// </summary>
        private static byte ToValue(this OutputConfigurationModel model) =>
            (byte)new OutputConfiguration
            {
                // Light is taken as the model holds it, whereas the signal loop in
                // ToCvConfiguration uses DEFAULT_SIGNAL_LIGHT instead.
                Light = model.Light,
                FadeEffect = model.FadeEffect,
                FlashEffect = model.FlashEffect,
                PulseMode = model.PulseMode,
                RandomEffect = model.RandomEffect
            };

        #endregion

        #region Static Fields

        /// <summary>
        /// Splits the sixteen outputs into two groups of eight: Output1 to Output8 form GroupA, and
        /// Output9 to Output16 form GroupB. The group decides whether the A or B on/off map tables
        /// are used.
        /// </summary>
        private static readonly IDictionary<OutputType, OutputAddressGroupType> OutputGroups =
            new Dictionary<OutputType, OutputAddressGroupType>
            {
                { OutputType.Output1, OutputAddressGroupType.GroupA },
                { OutputType.Output2, OutputAddressGroupType.GroupA },
                { OutputType.Output3, OutputAddressGroupType.GroupA },
                { OutputType.Output4, OutputAddressGroupType.GroupA },
                { OutputType.Output5, OutputAddressGroupType.GroupA },
                { OutputType.Output6, OutputAddressGroupType.GroupA },
                { OutputType.Output7, OutputAddressGroupType.GroupA },
                { OutputType.Output8, OutputAddressGroupType.GroupA },
                { OutputType.Output9, OutputAddressGroupType.GroupB },
                { OutputType.Output10, OutputAddressGroupType.GroupB },
                { OutputType.Output11, OutputAddressGroupType.GroupB },
                { OutputType.Output12, OutputAddressGroupType.GroupB },
                { OutputType.Output13, OutputAddressGroupType.GroupB },
                { OutputType.Output14, OutputAddressGroupType.GroupB },
                { OutputType.Output15, OutputAddressGroupType.GroupB },
                { OutputType.Output16, OutputAddressGroupType.GroupB },
            };

        /// <summary>
        /// Each signal output group owns four consecutive outputs, from Group1 with outputs 1 to 4
        /// through Group4 with outputs 13 to 16. ToCvConfiguration uses this table to give every
        /// output of a signal the default configuration.
        /// </summary>
        private static readonly IDictionary<OutputSignalType, IList<OutputType>> SignalOutputGroups =
            new Dictionary<OutputSignalType, IList<OutputType>>
            {
                { OutputSignalType.Group1, new List<OutputType> { OutputType.Output1, OutputType.Output2, OutputType.Output3, OutputType.Output4 } },
                { OutputSignalType.Group2, new List<OutputType> { OutputType.Output5, OutputType.Output6, OutputType.Output7, OutputType.Output8 } },
                { OutputSignalType.Group3, new List<OutputType> { OutputType.Output9, OutputType.Output10, OutputType.Output11, OutputType.Output12 } },
                { OutputSignalType.Group4, new List<OutputType> { OutputType.Output13, OutputType.Output14, OutputType.Output15, OutputType.Output16 } },
            };

        /// <summary>
        /// One bit per output within its group of eight, repeating after Output8. Output1 and
        /// Output9 both map to 0x01, Output8 and Output16 both map to 0x80, and the choice between
        /// the A and B tables keeps them apart.
        /// </summary>
        private static readonly IDictionary<OutputType, byte> OutputMasks =
            new Dictionary<OutputType, byte>
            {
                { OutputType.Output1, 0x01 },
                { OutputType.Output2, 0x02 },
                { OutputType.Output3, 0x04 },
                { OutputType.Output4, 0x08 },
                { OutputType.Output5, 0x10 },
                { OutputType.Output6, 0x20 },
                { OutputType.Output7, 0x40 },
                { OutputType.Output8, 0x80 },
                { OutputType.Output9, 0x01 },
                { OutputType.Output10, 0x02 },
                { OutputType.Output11, 0x04 },
                { OutputType.Output12, 0x08 },
                { OutputType.Output13, 0x10 },
                { OutputType.Output14, 0x20 },
                { OutputType.Output15, 0x40 },
                { OutputType.Output16, 0x80 },
            };

        private static readonly IDictionary<AddressGroupType, CvType> SignalCVs =
            new Dictionary<AddressGroupType, CvType>
            {
                { AddressGroupType.Group1, CvType.Signal1 },
                { AddressGroupType.Group2, CvType.Signal2 },
                { AddressGroupType.Group3, CvType.Signal3 },
                { AddressGroupType.Group4, CvType.Signal4 },
            };

        /// <summary>
        /// Maps a signal's output group to the CV that stores its signal type; ToCvConfiguration
        /// looks up the signal type CV by output group here rather than by address group.
        /// </summary>
        private static IDictionary<OutputSignalType, CvType> OutputGroupSignalCVs =
            new Dictionary<OutputSignalType, CvType>
            {
                { OutputSignalType.Group1, CvType.Signal1 },
                { OutputSignalType.Group2, CvType.Signal2 },
                { OutputSignalType.Group3, CvType.Signal3 },
                { OutputSignalType.Group4, CvType.Signal4 },
            };

        /// <summary>
        /// Maps a signal's address group to the CV into which the output-group values of its
        /// signals are summed.
        /// </summary>
        private static readonly IDictionary<AddressGroupType, CvType> SignalMapCVs =
            new Dictionary<AddressGroupType, CvType>
            {
                { AddressGroupType.Group1, CvType.FmapSignal1 },
                { AddressGroupType.Group2, CvType.FmapSignal2 },
                { AddressGroupType.Group3, CvType.FmapSignal3 },
                { AddressGroupType.Group4, CvType.FmapSignal4 },
            };

        /// <summary>
        /// For the Green command on GroupA outputs, gives the map CV for each address; the bits of
        /// the outputs switched at that address are added into it.
        /// </summary>
        private static readonly IDictionary<AddressType, CvType> AddressOnACVs =
            new Dictionary<AddressType, CvType>
            {
                { AddressType.Address1, CvType.FmapOnA1 },
                { AddressType.Address2, CvType.FmapOnA2 },
                { AddressType.Address3, CvType.FmapOnA3 },
                { AddressType.Address4, CvType.FmapOnA4 },
                { AddressType.Address5, CvType.FmapOnA5 },
                { AddressType.Address6, CvType.FmapOnA6 },
                { AddressType.Address7, CvType.FmapOnA7 },
                { AddressType.Address8, CvType.FmapOnA8 },
                { AddressType.Address9, CvType.FmapOnA9 },
                { AddressType.Address10, CvType.FmapOnA10 },
                { AddressType.Address11, CvType.FmapOnA11 },
                { AddressType.Address12, CvType.FmapOnA12 },
                { AddressType.Address13, CvType.FmapOnA13 },
                { AddressType.Address14, CvType.FmapOnA14 },
                { AddressType.Address15, CvType.FmapOnA15 },
                { AddressType.Address16, CvType.FmapOnA16 },
            };

        /// <summary>
        /// Off counterpart of AddressOnACVs, used for every command other than Green on GroupA
        /// outputs.
        /// </summary>
        private static readonly IDictionary<AddressType, CvType> AddressOffACVs =
            new Dictionary<AddressType, CvType>
            {
                { AddressType.Address1, CvType.FmapOffA1 },
                { AddressType.Address2, CvType.FmapOffA2 },
                { AddressType.Address3, CvType.FmapOffA3 },
                { AddressType.Address4, CvType.FmapOffA4 },
                { AddressType.Address5, CvType.FmapOffA5 },
                { AddressType.Address6, CvType.FmapOffA6 },
                { AddressType.Address7, CvType.FmapOffA7 },
                { AddressType.Address8, CvType.FmapOffA8 },
                { AddressType.Address9, CvType.FmapOffA9 },
                { AddressType.Address10, CvType.FmapOffA10 },
                { AddressType.Address11, CvType.FmapOffA11 },
                { AddressType.Address12, CvType.FmapOffA12 },
                { AddressType.Address13, CvType.FmapOffA13 },
                { AddressType.Address14, CvType.FmapOffA14 },
                { AddressType.Address15, CvType.FmapOffA15 },
                { AddressType.Address16, CvType.FmapOffA16 },
            };

        /// <summary>
        /// Like AddressOnACVs, but for Green on GroupB outputs (9 to 16), whose masks reuse bits
        /// 0x01 to 0x80.
        /// </summary>
        private static readonly IDictionary<AddressType, CvType> AddressOnBCVs =
            new Dictionary<AddressType, CvType>
            {
                { AddressType.Address1, CvType.FmapOnB1 },
                { AddressType.Address2, CvType.FmapOnB2 },
                { AddressType.Address3, CvType.FmapOnB3 },
                { AddressType.Address4, CvType.FmapOnB4 },
                { AddressType.Address5, CvType.FmapOnB5 },
                { AddressType.Address6, CvType.FmapOnB6 },
                { AddressType.Address7, CvType.FmapOnB7 },
                { AddressType.Address8, CvType.FmapOnB8 },
                { AddressType.Address9, CvType.FmapOnB9 },
                { AddressType.Address10, CvType.FmapOnB10 },
                { AddressType.Address11, CvType.FmapOnB11 },
                { AddressType.Address12, CvType.FmapOnB12 },
                { AddressType.Address13, CvType.FmapOnB13 },
                { AddressType.Address14, CvType.FmapOnB14 },
                { AddressType.Address15, CvType.FmapOnB15 },
                { AddressType.Address16, CvType.FmapOnB16 },
            };

        /// <summary>
        /// Used for every command other than Green on GroupB outputs, with the same per-address
        /// layout as the other three map tables.
        /// </summary>
        private static readonly IDictionary<AddressType, CvType> AddressOffBCVs =
            new Dictionary<AddressType, CvType>
            {
                { AddressType.Address1, CvType.FmapOffB1 },
                { AddressType.Address2, CvType.FmapOffB2 },
                { AddressType.Address3, CvType.FmapOffB3 },
                { AddressType.Address4, CvType.FmapOffB4 },
                { AddressType.Address5, CvType.FmapOffB5 },
                { AddressType.Address6, CvType.FmapOffB6 },
                { AddressType.Address7, CvType.FmapOffB7 },
                { AddressType.Address8, CvType.FmapOffB8 },
                { AddressType.Address9, CvType.FmapOffB9 },
                { AddressType.Address10, CvType.FmapOffB10 },
                { AddressType.Address11, CvType.FmapOffB11 },
                { AddressType.Address12, CvType.FmapOffB12 },
                { AddressType.Address13, CvType.FmapOffB13 },
                { AddressType.Address14, CvType.FmapOffB14 },
                { AddressType.Address15, CvType.FmapOffB15 },
                { AddressType.Address16, CvType.FmapOffB16 },
            };

        /// <summary>
        /// Per-output CV holding the fade speed, written from the address output's
        /// OutputConfiguration by ToCvConfiguration, by live types 1 and 3, and by the
        /// single-output ToCvPacks.
        /// </summary>
        private static readonly IDictionary<OutputType, CvType> OutputFadeCVs =
            new Dictionary<OutputType, CvType>
            {
                { OutputType.Output1, CvType.OutputFadeSpeed1 },
                { OutputType.Output2, CvType.OutputFadeSpeed2 },
                { OutputType.Output3, CvType.OutputFadeSpeed3 },
                { OutputType.Output4, CvType.OutputFadeSpeed4 },
                { OutputType.Output5, CvType.OutputFadeSpeed5 },
                { OutputType.Output6, CvType.OutputFadeSpeed6 },
                { OutputType.Output7, CvType.OutputFadeSpeed7 },
                { OutputType.Output8, CvType.OutputFadeSpeed8 },
                { OutputType.Output9, CvType.OutputFadeSpeed9 },
                { OutputType.Output10, CvType.OutputFadeSpeed10 },
                { OutputType.Output11, CvType.OutputFadeSpeed11 },
                { OutputType.Output12, CvType.OutputFadeSpeed12 },
                { OutputType.Output13, CvType.OutputFadeSpeed13 },
                { OutputType.Output14, CvType.OutputFadeSpeed14 },
                { OutputType.Output15, CvType.OutputFadeSpeed15 },
                { OutputType.Output16, CvType.OutputFadeSpeed16 },
            };

        /// <summary>
        /// Per-output CV holding the flash speed, filled in step with the fade speed CVs wherever
        /// those are written.
        /// </summary>
        private static readonly IDictionary<OutputType, CvType> OutputFlashingCVs =
            new Dictionary<OutputType, CvType>
            {
                { OutputType.Output1, CvType.OutputFlashingSpeed1 },
                { OutputType.Output2, CvType.OutputFlashingSpeed2 },
                { OutputType.Output3, CvType.OutputFlashingSpeed3 },
                { OutputType.Output4, CvType.OutputFlashingSpeed4 },
                { OutputType.Output5, CvType.OutputFlashingSpeed5 },
                { OutputType.Output6, CvType.OutputFlashingSpeed6 },
                { OutputType.Output7, CvType.OutputFlashingSpeed7 },
                { OutputType.Output8, CvType.OutputFlashingSpeed8 },
                { OutputType.Output9, CvType.OutputFlashingSpeed9 },
                { OutputType.Output10, CvType.OutputFlashingSpeed10 },
                { OutputType.Output11, CvType.OutputFlashingSpeed11 },
                { OutputType.Output12, CvType.OutputFlashingSpeed12 },
                { OutputType.Output13, CvType.OutputFlashingSpeed13 },
                { OutputType.Output14, CvType.OutputFlashingSpeed14 },
                { OutputType.Output15, CvType.OutputFlashingSpeed15 },
                { OutputType.Output16, CvType.OutputFlashingSpeed16 },
            };

        /// <summary>
        /// Per-output CV holding the byte built by ToValue. It is also the target of the signal
        /// defaults, so it is the one per-output CV that both loops in ToCvConfiguration write.
        /// </summary>
        private static readonly IDictionary<OutputType, CvType> OutputConfigurationCVs =
            new Dictionary<OutputType, CvType>
            {
                { OutputType.Output1, CvType.OutputConfiguration1 },
                { OutputType.Output2, CvType.OutputConfiguration2 },
                { OutputType.Output3, CvType.OutputConfiguration3 },
                { OutputType.Output4, CvType.OutputConfiguration4 },
                { OutputType.Output5, CvType.OutputConfiguration5 },
                { OutputType.Output6, CvType.OutputConfiguration6 },
                { OutputType.Output7, CvType.OutputConfiguration7 },
                { OutputType.Output8, CvType.OutputConfiguration8 },
                { OutputType.Output9, CvType.OutputConfiguration9 },
                { OutputType.Output10, CvType.OutputConfiguration10 },
                { OutputType.Output11, CvType.OutputConfiguration11 },
                { OutputType.Output12, CvType.OutputConfiguration12 },
                { OutputType.Output13, CvType.OutputConfiguration13 },
                { OutputType.Output14, CvType.OutputConfiguration14 },
                { OutputType.Output15, CvType.OutputConfiguration15 },
                { OutputType.Output16, CvType.OutputConfiguration16 },
            };

        /// <summary>
        /// Per-output CV for the pulse speed; the live configuration writes it only for types 2 and
        /// 3.
        /// </summary>
        private static readonly IDictionary<OutputType, CvType> OutputPulseCVs =
            new Dictionary<OutputType, CvType>
            {
                { OutputType.Output1, CvType.PulseTime1 },
                { OutputType.Output2, CvType.PulseTime2 },
                { OutputType.Output3, CvType.PulseTime3 },
                { OutputType.Output4, CvType.PulseTime4 },
                { OutputType.Output5, CvType.PulseTime5 },
                { OutputType.Output6, CvType.PulseTime6 },
                { OutputType.Output7, CvType.PulseTime7 },
                { OutputType.Output8, CvType.PulseTime8 },
                { OutputType.Output9, CvType.PulseTime9 },
                { OutputType.Output10, CvType.PulseTime10 },
                { OutputType.Output11, CvType.PulseTime11 },
                { OutputType.Output12, CvType.PulseTime12 },
                { OutputType.Output13, CvType.PulseTime13 },
                { OutputType.Output14, CvType.PulseTime14 },
                { OutputType.Output15, CvType.PulseTime15 },
                { OutputType.Output16, CvType.PulseTime16 },
            };

        #endregion
    }
}
