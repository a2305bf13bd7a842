using System;

namespace Welrano.RCPlugin.Venue.RxPlayer
{
    public enum EDataFlow
    {
        eRender,
        eCapture,
        eAll,
        /// <summary>
        /// The count member equals the number of real members before it and is not a flow itself.
        /// </summary>
        eDataFlow_enum_count
    };
    public enum ERole
    {
        eConsole,
        eMultimedia,
        eCommunications,
        eRole_enum_count
    };
    /// <summary>
    /// Each state is one bit, so a value can combine several with bitwise OR.
    /// </summary>
    [Flags]
    public enum EDeviceState : uint
    {
        DEVICE_STATE_ACTIVE = 0x00000001,
        DEVICE_STATE_UNPLUGGED = 0x00000008,
        DEVICE_STATE_NOTPRESENT = 0x00000004,
        /// <summary>
        /// The mask is the OR of every state the audio API reports, disabled (2) among them:
        /// 1 | 2 | 4 | 8 = 15.
        /// </summary>
        DEVICE_STATEMASK_ALL = 0x0000000F,
    }
}
