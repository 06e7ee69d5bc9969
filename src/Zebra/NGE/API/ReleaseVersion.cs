/*
 * Holds the firmware release as major, minor, build and flag bytes. Get asks NGE_getParam for
 * index BIN_PARAM_REL_VERSION and passes the caller's object, using the command channel set only
 * by the INGEApisCommands constructor.
 */
using System;

namespace Zebra.NGE.API
{
	public class ReleaseVersion
    {
        public Byte major;
        public Byte minor;
        public Byte build;
        public Byte flag;
        INGEApisCommands m_NGECommands;

        public ReleaseVersion(INGEApisCommands cmd)
        {
            m_NGECommands = cmd;
        }

        public ReleaseVersion()
        {

        }

        public void Get(ReleaseVersion releaseVersion)
        {
            // The constant 1 fits in UInt16, so the Int32 constant converts without a cast.
            UInt16 idx = Parameters.BIN_PARAM_REL_VERSION;    // defined in Parameters.cs
            try
            {
                m_NGECommands.NGE_getParam(idx, releaseVersion);    
            }
            catch (InvalidUsageException ex)
            {
                throw ex;
            }
            catch (OperationFailureException ex)
            {
                throw ex;
            }
          
        }
   }
}
