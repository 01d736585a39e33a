/*
 * Display item for one board. Name, type, Uuid and image URL are plain properties. Online, Locked,
 * HasLock and IsLastFirmware raise change notifications, so the view updates when they change
 * after creation.
 */
namespace Lorlatra.Board.ViewModels.Items;

public class BoardViewModel : ReactiveObject
{
    public string Name { get; set; }
    
    public BoardType BoardType { get; set; }

    public Guid Uuid { get; set; }
    
    public string ImageUrl { get; set; }
    
    [Reactive] public bool Online { get; set; }
    
    [Reactive] public bool Locked { get; set; }
    
    [Reactive] public bool HasLock { get; set; }
    
    [Reactive] public bool IsLastFirmware { get; set; }
}
