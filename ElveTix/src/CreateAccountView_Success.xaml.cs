/*
 * Code-behind for a DialogPage whose constructor only loads its XAML-defined content through
 * InitializeComponent; the page has no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using ValletraCentralFx.Framework;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// Interaction logic for CreateAccountView_Success.xaml
    /// </summary>
    public partial class CreateAccountView_Success : DialogPage
    {
        public CreateAccountView_Success()
        {
            this.InitializeComponent();
        }
    }
}
