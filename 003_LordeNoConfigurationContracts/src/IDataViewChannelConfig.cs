/*
 * Per-channel visibility in the data view: a channel name and a show flag.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface IDataViewChannelConfig
	{
        string Channel { get; set; }
        bool ShowChannel { get; set; }
        void Initialize(IDataViewChannelConfig master);
	}
}
