using System;
using System.Runtime.InteropServices;

namespace rfid.api
{
    /// <summary>
    /// 触发信息结构
    /// 对应原生SDK的TRIGGER_INFO结构体
    /// 用于定义RFID操作的开始和停止触发条件
    /// </summary>
    internal struct TRIGGER_INFO
    {
        /// <summary>
        /// 开始触发条件
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public START_TRIGGER startTrigger;

        /// <summary>
        /// 停止触发条件
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public STOP_TRIGGER stopTrigger;

        /// <summary>
        /// 标签报告触发条件
        /// </summary>
        public uint tagReportTrigger;

        /// <summary>
        /// 标签事件报告信息指针
        /// </summary>
        public IntPtr lpTagEventReportInfo;

        /// <summary>
        /// 标签报告触发条件指针
        /// </summary>
        public IntPtr lpReportTriggers;

        /// <summary>
        /// 保留字段，用于未来扩展
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public IntPtr[] reserved;
    }

    /// <summary>
    /// 带超时的触发条件结构
    /// 对应原生SDK的TRIGGER_WITH_TIMEOUT结构体
    /// 用于定义操作的触发次数和超时时间
    /// </summary>
    internal struct TRIGGER_WITH_TIMEOUT
    {
        /// <summary>
        /// 触发次数
        /// </summary>
        public ushort n;

        /// <summary>
        /// 超时时间（毫秒）
        /// </summary>
        public uint timeoutMilliseconds;
    }

    /// <summary>
    /// UHF RF模式表结构
    /// 对应原生SDK的UHF_RF_MODE_TABLE结构体
    /// 用于定义UHF RF模式配置
    /// </summary>
    internal struct UHF_RF_MODE_TABLE
    {
        /// <summary>
        /// 协议ID
        /// </summary>
        public ushort protocolID;

        /// <summary>
        /// 表项数量
        /// </summary>
        public ushort numEntries;

        /// <summary>
        /// 表项指针
        /// </summary>
        public IntPtr pTablesEntries;
    }

    /// <summary>
    /// 更新状态结构
    /// 对应原生SDK的UPDATE_STATUS结构体
    /// 用于表示RFID读写设备固件更新的状态
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct UPDATE_STATUS
    {
        /// <summary>
        /// 更新百分比
        /// </summary>
        public uint percentage;

        /// <summary>
        /// 更新信息
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string updateInfo;

        /// <summary>
        /// 保留字段，用于未来扩展
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }

    /// <summary>
    /// 写入访问参数结构
    /// 对应原生SDK的WRITE_ACCESS_PARAMS结构体
    /// 用于配置标准RFID标签写入操作的参数
    /// </summary>
    internal struct WRITE_ACCESS_PARAMS
    {
        /// <summary>
        /// 内存区域
        /// </summary>
        public MEMORY_BANK memoryBank;

        /// <summary>
        /// 标签内偏移（以16位字为单位）
        /// </summary>
        public ushort offset;

        /// <summary>
        /// 待写入数据的地址
        /// </summary>
        public IntPtr pWriteData;

        /// <summary>
        /// pWriteData指向的数据长度（以16位字为单位）
        /// </summary>
        public ushort length;

        /// <summary>
        /// 访问密码
        /// </summary>
        public uint accessPassword;

        /// <summary>
        /// 保留字段，用于未来扩展
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }

    /// <summary>
    /// UP时间结构
    /// 对应原生SDK的UP_TIME结构体
    /// 用于表示相对时间
    /// </summary>
    internal struct UP_TIME
    {
        /// <summary>
        /// 首次发现时间戳
        /// </summary>
        public ulong firstSeenTimeStamp;

        /// <summary>
        /// 最后发现时间戳
        /// </summary>
        public ulong lastSeenTimeStamp;
    }

    /// <summary>
    /// UTC时间结构
    /// 对应原生SDK的UTC_TIME结构体
    /// 用于表示绝对时间
    /// </summary>
    internal struct UTC_TIME
    {
        /// <summary>
        /// 首次发现时间戳
        /// </summary>
        public SYSTEMTIME firstSeenTimeStamp;

        /// <summary>
        /// 最后发现时间戳
        /// </summary>
        public SYSTEMTIME lastSeenTimeStamp;
    }

    /// <summary>
    /// 写入特定字段访问参数结构
    /// 对应原生SDK的WRITE_SPECIFIC_FIELD_ACCESS_PARAMS结构体
    /// 用于配置标准RFID标签写入特定字段操作的参数
    /// </summary>
    internal struct WRITE_SPECIFIC_FIELD_ACCESS_PARAMS
    {
        /// <summary>
        /// 待写入数据的地址
        /// </summary>
        public IntPtr pWriteData;

        /// <summary>
        /// pWriteData指向的数据长度（以16位字为单位）
        /// </summary>
        public ushort length;

        /// <summary>
        /// 访问密码
        /// </summary>
        public uint accessPassword;

        /// <summary>
        /// 保留字段，用于未来扩展
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }

    /// <summary>
    /// 区域配置结构
    /// 对应原生SDK的ZONE_CONFIG结构体
    /// 用于管理天线区域的配置
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct ZONE_CONFIG
    {
        /// <summary>
        /// 区域名称
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string zoneName;

        /// <summary>
        /// 区域内天线数量
        /// </summary>
        public uint antennaCount;

        /// <summary>
        /// 指向区域内天线配置的指针
        /// </summary>
        public IntPtr lpAntennaConfigurarations;

        /// <summary>
        /// 指向区域内全局天线配置的指针
        /// </summary>
        public IntPtr lpzoneGlobalAntennaConfig;

        /// <summary>
        /// 保留字段，用于未来扩展
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public IntPtr[] reserved;
    }
}
