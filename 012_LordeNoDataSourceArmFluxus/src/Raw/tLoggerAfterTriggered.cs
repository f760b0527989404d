namespace LordeNo.DataSource.ArmFluxus.Raw
{
    /// <summary>
    /// The values of these one-byte enums go on the wire, so existing entries must keep their
    /// order.
    /// </summary>
    internal enum tLoggerAfterTriggeredDataContent : byte
    {   // what data after trigger:
        tLogATSC_PrimaryMeasResult = 0,     // send only the Primary-MeasResult channel
        tLogATSC_UserDefined,
    };

    
    internal enum tLoggerAfterTriggeredDataFormat : byte
    {	// wich DataFormat:
        tLogATSF_PlainAsciiDelimited = 0,   // PlainAscii with delimiter .. Peaks or only one channel
        tLogATSF_JSON,                      // JSON
        tLogATSF_UserDefined,
    };
    

    /// <summary>
    /// Undef = 0 means no send protocol has been chosen.
    /// </summary>
    internal enum tLoggerAfterTriggeredSendProtocol : byte
    {	// what SendProtocol
        tLogATSP_Undef = 0,
        tLogATSP_OwnSpecial,                // our Special Format
        tLogATSP_Without,                   // without using Protocol
        tLogATSP_MQTT,                      // MQTT
        tLogATSP_SMTP,                      // SMTP
    };
    
    /// <summary>
    /// DoNothing = 0 keeps the logger data on the device after a trigger.
    /// </summary>
    internal enum tLoggerAfterTriggeredSendVia : byte
    {   //what to do afterwards:
        tLogATS_DoNothing = 0,  // nothing to do (as in old FluxusDevice)
        tLogATS_SendToEthernet, // send Logger-Data to Ethernet TCP/IP
    };

}
