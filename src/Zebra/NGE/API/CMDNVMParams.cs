using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// NVM parameter numbers Commands formats and parses. REGULATOR_REGION and REGULATOR_PARMS are
	/// the region index and the region word (the integrator NVM word UserNVM uses). Nothing in the
	/// tree gives the numbers of the other names and no caller sends them; they sit just past the
	/// configuration range in Parameters, so they cannot shadow a parameter named there.
	/// </summary>
	public static class CMDNVMParams
    {
        public const UInt16 REGULATOR_REGION = Parameters.BIN_PARAM_CFG_REBOOT_REGION;
        public const UInt16 REGULATOR_PARMS = Parameters.BIN_PARAM_CFG_USER_NVM;
        public const UInt16 REGULATOR_REGION_ENABLE = 0x0415;
        public const UInt16 PERFORMANCE_LEVEL = 0x0416;
        public const UInt16 DHIP = 0x0417;
        public const UInt16 DIP_FWD = 0x0418;
        public const UInt16 DIP_REV = 0x0419;
        public const UInt16 PWR_LOSS_CABLE = 0x041A;
        public const UInt16 DIL_CPLD_VERSION = 0x041B;
        public const UInt16 HAMXP_BOARD_TYPE = 0x041C;
    }
}
