using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// One olio (antenna step of an inventory) at BIN_PARAM_OLIO_PARAM_MIN + index: the antennas,
	/// stop condition, transmit power, the select ops and access ops it runs (bit i of a mask is
	/// entry i) and the link profile.
	/// </summary>
	public class Olio
    {
        public UInt16 enabled;
        public UInt16 virtTxAnt;
        public UInt16 virtRxAnt;
        public UInt16 stopCondType;
        public UInt16 stopCondValue;
        public UInt16 txPwr;
        public UInt32 selectOpsBitMask;
        public UInt16 invParamIdx;
        public UInt64 accessOpsBitMask;
        public UInt16 LPIdx;
        INGEApisCommands m_NGECommands;

        public Olio()
        {

        }

        public Olio(INGEApisCommands cmd)
        {
            m_NGECommands = cmd;
        }

        public void Set(int index, UInt16 enabled, UInt16 virtTxAnt, UInt16 virtRxAnt, UInt16 stopCondType,
            UInt16 stopCondValue, UInt16 txPwr, UInt32 selectOpsBitMask, UInt16 invParamIdx,
            UInt64 accessOpsBitMask, UInt16 LPIdx)
        {
            Olio olio = new Olio();
            olio.enabled = enabled;
            olio.virtTxAnt = virtTxAnt;
            olio.virtRxAnt = virtRxAnt;
            olio.stopCondType = stopCondType;
            olio.stopCondValue = stopCondValue;
            olio.txPwr = txPwr;
            olio.selectOpsBitMask = selectOpsBitMask;
            olio.invParamIdx = invParamIdx;
            olio.accessOpsBitMask = accessOpsBitMask;
            olio.LPIdx = LPIdx;

            UInt16 idx = (UInt16)(Parameters.BIN_PARAM_OLIO_PARAM_MIN + index);
            m_NGECommands.NGE_setParam(idx, olio);
        }
    }
}
