/*
 * Piox modes NoPiox, PioxS and PioxMassFlow, numbered 0 to 2.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EPioxMode
  {
    NoPiox = 0,
    PioxS = 1,
    PioxMassFlow = 2
  }
}
