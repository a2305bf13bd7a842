using System;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// The event passed to RegisterEvent-initiated functions.
    /// See MSDN documentation for a description of them.
    /// </summary>
    enum PBT : uint
    {
        /// <summary>
        /// Values follow the Windows WM_POWERBROADCAST event codes and must not be renumbered.
        /// </summary>
        PBT_APMPOWERSTATUSCHANGE = 0xA,
        PBT_APMRESUMEAUTOMATIC = 0x12,
        PBT_APMRESUMESUSPEND = 0x07,
        PBT_APMSUSPEND = 0x04,
        PBT_POWERSETTINGCHANGE = 0x8013,

        // MSDN: Not fully supported by Windows but you may receive this event in your window handler functions.
        PBT_APMBATTERYLOW = 0x9,
        PBT_APMOEMEVENT = 0xB,
        PBT_APMQUERYSUSPEND = 0x0,
        PBT_APMQUERYSUSPENDFAILED = 0x2,
        PBT_APMRESUMECRITICAL = 0x6,
    }

    /// <summary>
    /// Flags values; Unknown is 255, so it matches every other flag when tested bitwise.
    /// </summary>
    [Flags]
    public enum BatteryFlag : byte
    {
        High = 1,
        Low = 2,
        Critical = 4,
        Charging = 8,
        NoSystemBattery = 128,
        Unknown = 255,
    }

    public enum ACLineStatus : byte
    {
        Offline = 0,
        Online = 1,
        Unknown = 255
    }
}
