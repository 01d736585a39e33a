/*
 * Holds the app's current scan selection and board record. Assigning SelectedBoard starts a
 * connection when the result is connectable but not yet connected. The value is stored whether or
 * not that connection succeeds.
 */
namespace Lorlatra.Board.State;

public class BoardState : IBoardState
{
    ScanResultViewModel selectedBoard;

    public ScanResultViewModel SelectedBoard
    {
        get => selectedBoard;
        set
        {
            // value must not be null, because its properties are read before it is stored.
            if (value.IsConnectable && !value.IsConnected)
            {
                value.Device.Connect(new ConnectionConfig() { AutoConnect = false });
                // Retries once after 500 ms if the board is still not connected. Returning false
                // stops the timer after this single run.
                global::Xamarin.Forms.Device.StartTimer(TimeSpan.FromMilliseconds(500), () =>
                {
                    if (value.IsConnectable && !value.IsConnected)
                    {
                        value.Device.Connect(new ConnectionConfig() { AutoConnect = false });
                    }
                    return false;
                });
            }

            selectedBoard = value;
        }
    }

    public BoardInfoModel BoardInfo { get;  set; }
}
