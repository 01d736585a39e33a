/*
 * Single metadata entry holding one string Value of a given MetadataType. It also carries local
 * and cloud identifiers, a BoardCloudId reference and a modification time.
 */
namespace Lorlatra.Board.Models;

public class BoardMetadataModel
{
    public virtual Guid Id { get; set; }

    public virtual Guid CloudId { get; set; }
    
    public virtual Guid BoardCloudId { get; set; }

    public virtual BoardMetadataType MetadataType { get; set; }
    
    public virtual string Value { get; set; }
    
    public virtual DateTime Modified { get; set; }
}
