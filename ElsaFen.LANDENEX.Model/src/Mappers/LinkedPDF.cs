using System;

namespace ElsaFen.LANDENEX.Model.Mappers
{
  /// <summary>
  /// A PDF report exported beside a GDT result file, referred to from the file's archive
  /// section (fields 6302 identifier, 6305 file reference).
  /// </summary>
  public class LinkedPDF
  {
    public LinkedPDF(string id, Uri reference)
    {
      Id = id;
      Reference = reference;
    }

    public string Id { get; }

    public Uri Reference { get; }
  }
}
