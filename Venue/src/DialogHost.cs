using System.Windows.Controls;

namespace RcApp
{
    /// <summary>
    /// The layer of the main window, under its task area, that dialogs covering the whole window
    /// are placed in.
    /// </summary>
    public class DialogHost : Grid
    {
    }
}
