/*
 * Kinds of embedded file: one user kind and several system kinds.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EEmbeddedFileKind
  {
    User = 0,
    SystemUser = 1,
    SystemNoProtocol = 2,
    SystemMQTT = 3,
    SystemSMTP = 4
  }
}
