/*
 * Settings for one ARM TCP connection: scan rate in milliseconds, TCP settings and auto-read
 * settings.
 */
namespace LordeNo.Configuration.Contracts
{
    public interface IArm_TCP
    {
        int ScanRateMilliseconds { get; set; }
        ITCPConfig TCPConfig { get; }
        IAutoReadSettings AutoReadSettings { get; }
        void Initialize(IArm_TCP master);
    }
}
