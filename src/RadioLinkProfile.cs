/*
 * Bundles one radio link profile: forward link modulation, spectral mask, BDR, M and DR values,
 * PIE, a Tari range with its step, and a start id. The constructor only copies its ten arguments
 * into public fields, which callers can still change afterwards.
 */
using rfid.api;
using NGEAPIAdapter = rfid.api.NGEAPIAdapter;

internal class RadioLinkProfile
{
    public NGEAPIAdapter.EC1G2ForwardLinkModulation forwardLinkModulation;
    public NGEAPIAdapter.EC1G2SpectralMaskIndicator spectralMaskIndicator;
    public uint BDRValue;
    public NGEAPIAdapter.EC1G2MValue MValue;
    public NGEAPIAdapter.EC1G2DRValue DRValue;
    public uint PIEValue;
    public uint minTari;
    public uint maxTari;
    public uint stepTari;
    public ushort radioLPStartId;

    /// <summary>
    /// Parameters share the field names, so each assignment needs this. to reach the field; without
    /// it the parameter would be assigned to itself and the field would keep its default.
    /// </summary>
    public RadioLinkProfile(NGEAPIAdapter.EC1G2ForwardLinkModulation forwardLinkModulation, NGEAPIAdapter.EC1G2SpectralMaskIndicator spectralMaskIndicator, uint BDRValue, NGEAPIAdapter.EC1G2MValue MValue, NGEAPIAdapter.EC1G2DRValue DRValue, uint PIEValue, uint minTari, uint maxTari, uint stepTari, ushort radioLPStartId)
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
