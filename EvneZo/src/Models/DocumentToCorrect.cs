/*
 * Pairs a document header with the type of correction to apply to it.
 */
namespace EvneZo.Models;

public sealed class DocumentToCorrect {
  public DocumentHeader Document { get; set; }
  public DocumentType CorrectionType { get; set; }
}
