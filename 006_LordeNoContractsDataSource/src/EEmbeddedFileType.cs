/*
 * Content type of an embedded file: unknown, text or binary.
 */
namespace LordeNo.Contracts.DataSource
{
  public enum EEmbeddedFileType
  {
    Unknown = 0,
    Text = 1,
    Binary = 2
  }
}
