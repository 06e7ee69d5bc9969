using System;

namespace Zebra.NGE.API
{
	/// <summary>
	/// One access criteria entry, at BIN_PARAM_ACCESS_CRITERIA_MIN + index: up to two filters a tag
	/// must pass before the access operations that name this entry run on it.
	/// </summary>
	public class AccessCriteria
    {
        public Byte Enabled;
        public CriteriaFilter Filter1;
        public CriteriaFilter Filter2;
    }
}
