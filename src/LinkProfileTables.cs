using rfid.api;
using rfid.api.NGEAPIAdapter;

/// <summary>
/// Holds only static tables, so the instance constructor has nothing to set.
/// </summary>
internal class LinkProfileTables
{
    #region externals

    public LinkProfileTables()
    {
    }

    /// <summary>
    /// The tables are public, static and writable arrays, so a change to any element is seen by
    /// every user of that table. Within each table the entries run 60, 160 and then 80 kHz, not in
    /// ascending BDR order. Each entry's arguments must follow the column order given in the
    /// trailing comments. In every row both HAGT values are equal: 25000 for 60 kHz and 18800 for
    /// 160 and 80 kHz. The m factor is MV_4 at 60 and 80 kHz and MV_2 at 160 kHz. Pie is 2000
    /// throughout this table.
    /// </summary>
    static public RadioLinkProfile[] ngeLinkProfileData_FCC_Part_15 = new RadioLinkProfile[]{
        new RadioLinkProfile (
            // 60 KHz RFU
            EC1G2ForwardLinkModulation.C1G2ForwardLinkModulation_PR_ASK,		// forward link modulation
            EC1G2SpectralMaskIndicator.C1G2SpectralMaskIndicator_DI,			// spectral mask indicator
            60000,															// BDR
            EC1G2MValue.C1G2MValue_MV_4,										// m factor
            EC1G2DRValue.C1G2DRValue_DRV_64_3,							// DR
            2000,															// pie value
            25000,                                                            // HAGTQueryround
            25000,                                                            // HAGTInventoryroundInMsec
            (uint)0,                                                        // useDefaultD25
            202                                                             // reserved
        ),
        new RadioLinkProfile (
            // 160 KHz RFU
            EC1G2ForwardLinkModulation.C1G2ForwardLinkModulation_PR_ASK,		// forward link modulation
            EC1G2SpectralMaskIndicator.C1G2SpectralMaskIndicator_DI,			// spectral mask indicator
            160000,															// BDR
            EC1G2MValue.C1G2MValue_MV_2,										// m factor
            EC1G2DRValue.C1G2DRValue_DRV_64_3,							// DR
            2000,															// pie value
            18800,                                                            // HAGTQueryround
            18800,                                                            // HAGTInventoryroundInMsec
            (uint)0,                                                        // useDefaultD25
            808                                                             // reserved
        ),
        new RadioLinkProfile (
            // 80 KHz RFU
            EC1G2ForwardLinkModulation.C1G2ForwardLinkModulation_PR_ASK,		// forward link modulation
            EC1G2SpectralMaskIndicator.C1G2SpectralMaskIndicator_DI,			// spectral mask indicator
            80000,															// BDR
            EC1G2MValue.C1G2MValue_MV_4,										// m factor
            EC1G2DRValue.C1G2DRValue_DRV_64_3,							// DR
            2000,															// pie value
            18800,                                                            // HAGTQueryround
            18800,                                                            // HAGTInventoryroundInMsec
            (uint)0,                                                        // useDefaultD25
            908                                                            // reserved
        ),
    };

    /// <summary>
    /// Matches the FCC table value for value. It is a separate array, so editing one table does not
    /// change the other.
    /// </summary>
    static public RadioLinkProfile[] ngeLinkProfileData_ETSI_302_208 = new RadioLinkProfile[]{
        new RadioLinkProfile (
            // 60 KHz RFU
            EC1G2ForwardLinkModulation.C1G2ForwardLinkModulation_PR_ASK,		// forward link modulation
            EC1G2SpectralMaskIndicator.C1G2SpectralMaskIndicator_DI,			// spectral mask indicator
            60000,															// BDR
            EC1G2MValue.C1G2MValue_MV_4,										// m factor
            EC1G2DRValue.C1G2DRValue_DRV_64_3,							// DR
            2000,															// pie value
            25000,                                                            // HAGTQueryround
            25000,                                                            // HAGTInventoryroundInMsec
            (uint)0,                                                        // useDefaultD25
            202                                                             // reserved
        ),
        new RadioLinkProfile (
            // 160 KHz RFU
            EC1G2ForwardLinkModulation.C1G2ForwardLinkModulation_PR_ASK,		// forward link modulation
            EC1G2SpectralMaskIndicator.C1G2SpectralMaskIndicator_DI,			// spectral mask indicator
            160000,															// BDR
            EC1G2MValue.C1G2MValue_MV_2,										// m factor
            EC1G2DRValue.C1G2DRValue_DRV_64_3,							// DR
            2000,															// pie value
            18800,                                                            // HAGTQueryround
            18800,                                                            // HAGTInventoryroundInMsec
            (uint)0,                                                        // useDefaultD25
            808                                                             // reserved
        ),

        new RadioLinkProfile (
            // 80 KHz RFU
            EC1G2ForwardLinkModulation.C1G2ForwardLinkModulation_PR_ASK,		// forward link modulation
            EC1G2SpectralMaskIndicator.C1G2SpectralMaskIndicator_DI,			// spectral mask indicator
            80000,															// BDR
            EC1G2MValue.C1G2MValue_MV_4,										// m factor
            EC1G2DRValue.C1G2DRValue_DRV_64_3,							// DR
            2000,															// pie value
            18800,                                                            // HAGTQueryround
            18800,                                                            // HAGTInventoryroundInMsec
            (uint)0,                                                        // useDefaultD25
            908                                                            // reserved
        ),
    };

    /// <summary>
    /// Differs from the FCC and ETSI tables only in DR, which is DRV_8 instead of DRV_64_3 in every
    /// row. BDR, m factor, pie, HAGT and reserved values are identical.
    /// </summary>
    static public RadioLinkProfile[] ngeLinkProfileData_Japan_9600 = new RadioLinkProfile[]{
        new RadioLinkProfile (
            // 60 KHz RFU
            EC1G2ForwardLinkModulation.C1G2ForwardLinkModulation_PR_ASK,		// forward link modulation
            EC1G2SpectralMaskIndicator.C1G2SpectralMaskIndicator_DI,			// spectral mask indicator
            60000,															// BDR
            EC1G2MValue.C1G2MValue_MV_4,										// m factor
            EC1G2DRValue.C1G2DRValue_DRV_8,							        // DR
            2000,															// pie value
            25000,                                                            // HAGTQueryround
            25000,                                                            // HAGTInventoryroundInMsec
            (uint)0,                                                        // useDefaultD25
            202                                                             // reserved
        ),
        new RadioLinkProfile (
            // 160 KHz RFU
            EC1G2ForwardLinkModulation.C1G2ForwardLinkModulation_PR_ASK,		// forward link modulation
            EC1G2SpectralMaskIndicator.C1G2SpectralMaskIndicator_DI,			// spectral mask indicator
            160000,															// BDR
            EC1G2MValue.C1G2MValue_MV_2,										// m factor
            EC1G2DRValue.C1G2DRValue_DRV_8,							        // DR
            2000,															// pie value
            18800,                                                            // HAGTQueryround
            18800,                                                            // HAGTInventoryroundInMsec
            (uint)0,                                                        // useDefaultD25
            808                                                             // reserved
        ),
        new RadioLinkProfile (
            // 80 KHz RFU
            EC1G2ForwardLinkModulation.C1G2ForwardLinkModulation_PR_ASK,		// forward link modulation
            EC1G2SpectralMaskIndicator.C1G2SpectralMaskIndicator_DI,			// spectral mask indicator
            80000,															// BDR
            EC1G2MValue.C1G2MValue_MV_4,										// m factor
            EC1G2DRValue.C1G2DRValue_DRV_8,							        // DR
            2000,															// pie value
            18800,                                                            // HAGTQueryround
            18800,                                                            // HAGTInventoryroundInMsec
            (uint)0,                                                        // useDefaultD25
            908                                                            // reserved
        ),
    };

    /// <summary>
    /// Holds a single 60 kHz profile. Compared with the 60 kHz rows in the other tables, it uses
    /// pie 1500 instead of 2000 and reserved 201 instead of 202.
    /// </summary>
    static public RadioLinkProfile[] ngeLinkProfileData_Japan_7500 = new RadioLinkProfile[]{
        new RadioLinkProfile (
            // 60 KHz RFU
            EC1G2ForwardLinkModulation.C1G2ForwardLinkModulation_PR_ASK,		// forward link modulation
            EC1G2SpectralMaskIndicator.C1G2SpectralMaskIndicator_DI,			// spectral mask indicator
            60000,															// BDR
            EC1G2MValue.C1G2MValue_MV_4,										// m factor
            EC1G2DRValue.C1G2DRValue_DRV_64_3,							// DR
            1500,															// pie value
            25000,                                                            // HAGTQueryround
            25000,                                                            // HAGTInventoryroundInMsec
            (uint)0,                                                        // useDefaultD25
            201                                                             // reserved
        ),
    };
    #endregion
}
