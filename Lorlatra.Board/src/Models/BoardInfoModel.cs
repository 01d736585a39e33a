/*
 * Board record with separate local, cloud, board and user identifiers, plus a display name, a type
 * and a modification time. EditBoardViewModel renames boards through Name and asks for unlocking
 * before removal when HasLock and Locked are both true.
 */
namespace Lorlatra.Board.Models;

public class BoardInfoModel
{
    public virtual Guid Id { get; set; }

    public virtual Guid CloudId { get; set; }
    
    public virtual Guid BoardId { get; set; }
    
    public virtual Guid UserId { get; set; }
    
    public virtual string Name { get; set; }

    public virtual BoardType Type { get; set; }
    
    public virtual DateTime Modified { get; set; }
    
    public virtual bool Locked { get; set; }
    
    public virtual bool HasLock { get; set; }
}
