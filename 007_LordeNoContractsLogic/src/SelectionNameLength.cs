/*
 * Name length choices: Full is zero, and the others run from 15 to 30 in steps of five.
 */
namespace LordeNo.Contracts.Logic
{
	public enum SelectionNameLength
	{
		Full = 0,
		VeryShort = 15,
		Short = 20,
		Medium = 25,
		Long = 30
	}
}
