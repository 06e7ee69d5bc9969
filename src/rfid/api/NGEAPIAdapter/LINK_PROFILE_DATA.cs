/*
 * Holds the settings of one link profile as public mutable fields. These cover modulation,
 * spectral mask, the M and DR enums, the numeric BDR and PIE values, the Tari range and step, and
 * a start id. The constructor copies each argument into the field of the same name without any
 * checks. So minTari, maxTari and stepTari are stored exactly as given, even when min exceeds max
 * or the step is zero.
 */
using System;

namespace rfid.api.NGEAPIAdapter
{
    /// <summary>
    /// Structure class for link profile data
    /// </summary>
    class LINK_PROFILE_DATA
    {
        public EC1G2ForwardLinkModulation forwardLinkModulation;
        public EC1G2SpectralMaskIndicator spectralMaskIndicator;
        public uint BDRValue;
        public EC1G2MValue MValue;
        public EC1G2DRValue DRValue;
        public uint PIEValue;
        public uint minTari;
        public uint maxTari;
        public uint stepTari;
        public UInt16 radioLPStartId;
        public LINK_PROFILE_DATA(EC1G2ForwardLinkModulation forwardLinkModulation,
                EC1G2SpectralMaskIndicator spectralMaskIndicator,
                uint BDRValue,
                EC1G2MValue MValue,
                EC1G2DRValue DRValue,
                uint PIEValue,
                uint minTari,
                uint maxTari,
                uint stepTari,
                UInt16 radioLPStartId)
        {
            this.forwardLinkModulation = forwardLinkModulation;
            this.spectralMaskIndicator = spectralMaskIndicator;
            this.BDRValue = BDRValue;
            this.MValue = MValue;
            this.DRValue = DRValue;
            this.PIEValue = PIEValue;
            this.minTari = minTari;
            this.maxTari = maxTari;
            this.stepTari = stepTari;
            this.radioLPStartId = radioLPStartId;
        }
    }
}
