using rfid.api;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Each Set/Get/NVMSet/NVMGet APIs has a paramID param.
    /// It is to specify which parameter to read/write.
    /// Each parameter type has a const_paramID tells which parameter it is.
    /// 
    /// Each Set/Get/NVMSet/NVMGet API also has a paramValue param.
    /// Please see const_param.cs for the definition of the paramValue.
    /// 
    /// Try to do an inventory or load NV storage will return error if the radio doesn't have the correct files loaded.
    /// If the radio doesn't have the correct files, you can load it with NGE_fwLoadExt() API to fulfill the requirements.
    /// For the loading process time, please refer to TTU.
    /// 
    /// All these APIs are thread safe.
    /// </summary>
    public interface INGEApisCommands
    {
        /// <summary>
        /// The paramValue object is read or filled according to paramID, so its runtime type must
        /// match the parameter being accessed.
        /// </summary>
        void NGE_setParam(ushort paramID, object paramValue);
        void NGE_getParam(ushort paramID, object paramValue);
        void NGE_start();
        void NGE_stop();
        /// <summary>
        /// The NVM variants address the radio's stored settings rather than the running values that
        /// NGE_setParam and NGE_getParam act on.
        /// </summary>
        void NGE_getNVMParam(ushort paramID, object paramValue);
        void NGE_setNVMParam(ushort paramID, object paramValue);
        void NGE_GetTemperature(Sensor sensor);
    }
}
