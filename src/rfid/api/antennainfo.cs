/*
 * Holds an antenna ID array and an optional operation qualifier array, passed to the inventory,
 * brand-check and locationing calls. The arrays are stored by reference, so later changes the
 * caller makes to them show through here.
 */
using System;

namespace rfid.api
{
	public class AntennaInfo
	{
		private UInt16[] m_antennaIDListPerform;
		private OPERATION_QUALIFER[] m_antOperationPerform;

		public AntennaInfo()
		{
			m_antennaIDListPerform = null;
			m_antOperationPerform = null;
		}

		public AntennaInfo(UInt16[] antennaID)
		{
			m_antennaIDListPerform = antennaID;
			m_antOperationPerform = null;
		}

		/// <summary>
		/// The two arrays are not checked against each other, so their lengths may differ.
		/// </summary>
		public AntennaInfo(UInt16[] antennaID, OPERATION_QUALIFER[] antennaOper)
		{
			m_antOperationPerform = antennaOper;
			m_antennaIDListPerform = antennaID;
		}

		public UInt16[] AntennaID
		{
			get { return m_antennaIDListPerform; }
			set { m_antennaIDListPerform = value; }
		}

		public OPERATION_QUALIFER[] OperationQualifier
		{
			get { return m_antOperationPerform; }
			set { m_antOperationPerform = value; }
		}
	}
}
