namespace LordeNo.Contracts.Logic
{
	public interface IProgressListener
	{
		/// <summary>
		/// Gets called before progress reporting starts, but after connection is done.
		/// </summary>
		void OnProgressStarted();

		/// <summary>
		/// Gets called during progress reporting.
		/// </summary>
		/// <param name="percentage">Progress percentage between 0 and 100 inclusive</param>
		void OnProgress(int percentage);
		/// <summary>
		/// Called once at the end, with the success flag reporting the outcome.
		/// </summary>
		void OnProgressFinished(bool success);
	}
}
