using System.Windows.Controls;
using ValletraCentralFx.Framework;

namespace Valletra.WPF.Windows
{
    /// <summary>
    /// The licence agreement as the content of a DialogTask in the main window; an answer ends
    /// the dialog (1 accepted, 0 declined).
    /// </summary>
    public class EULADialog : UserControl
    {
        public EULADialog()
        {
            EULAView view = new EULAView();
            view.Answered += accepted =>
            {
                Accepted = accepted;
                DialogTask.EndDialogCommand.Execute(accepted ? 1 : 0, this);
            };
            Content = view;
        }

        public bool Accepted { get; private set; }
    }
}
