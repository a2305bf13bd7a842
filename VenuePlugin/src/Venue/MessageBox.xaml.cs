/*
 * Builds and shows a modal message dialog with a title, one or more rich-text messages, OK and
 * optional Cancel buttons, an optional check box, a logo and an options button. The static ShowEx
 * overloads may be called from any thread: on the UI thread they call Show directly, and otherwise
 * they marshal Show onto the application dispatcher and block until it returns. Each Show creates
 * a new dialog, fills it through private setters, lays out the button row and calls
 * ShowMessageBox, which returns true only when the dialog ends with code 1 (OK). Message text is
 * parsed as XAML, and its hyperlinks either run a handler from the shared HyperLinkEventMap or
 * open their URI in a browser.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using ValletraCentralFx.Framework;
using Welrano.PluginFramework;
using System.Runtime.CompilerServices;
using System.Windows.Markup;
using System.IO;
using System.Xml.Serialization;
using System.Xml;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// Interaction logic for MessageBox.xaml
    /// </summary>
    public partial class MessageBox
        : DialogTask
    {

        /// <summary>
        /// Shared by every dialog and keyed by a Hyperlink's Name; SetMessages attaches the mapped
        /// handler, with the dialog as sender, to any message link whose Name matches a key.
        /// </summary>
        internal static Dictionary<string, RoutedEventHandler> HyperLinkEventMap = new Dictionary<string,RoutedEventHandler>();

        /// <summary>
        /// Setting a non-empty value reveals the abstract, while null or empty only clears its text
        /// and leaves the visibility as it was.
        /// </summary>
        public string msgAbstractText
        {
            set
            {
                if (string.IsNullOrEmpty(value) == false)
                {
                    _msgAbstract.Visibility = Visibility.Visible;
                }
                _msgAbstract.Text = value;
            }
        }


        protected TextBlock MsgArea
        {
            get { return _message; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public MessageBox() 
        {
            // Localization runs after InitializeComponent so the merged dictionary is added to
            // resources that already exist; the optional parts are then collapsed and reopened by
            // Show only when asked for.
            InitializeComponent();
            DoLocalization();
            _msgAbstract.Visibility = Visibility.Collapsed;
            _CheckBox.Visibility = Visibility.Collapsed;
            _OptionsButton.Visibility = Visibility.Collapsed;
            _QFlixLogo.Visibility = Visibility.Collapsed;
        }
        
        /// <summary>
        /// override the default localization function
        /// </summary>
        private void DoLocalization()
        {
            // only load language for none-ENU
            if (StringComparer.CurrentCultureIgnoreCase.Compare("ENU", Application.Current.Resources["Language"]) != 0)
            {
                // add language resource directory to contained dictionary
                // contained dictionary will search ENU resource in mergedDictionaries if no resource is not found in UIElement.Resource
                string uri_path = string.Format("/{0};component/Resources/Text_{1}.xaml", this.GetType().Assembly.FullName, 
                                                Application.Current.Resources["Language"]);
                // A missing or failing language dictionary is logged and swallowed, so the dialog
                // still opens without it.
                try
                {
                    this.Resources.MergedDictionaries.Add(Application.LoadComponent(new Uri(uri_path, UriKind.Relative)) as ResourceDictionary);
                }
                catch (Exception e)
                {
                    Framework.UTrace.TraceOut.Error("Failed to load Plugin language({0}) resource: \"{1}\"", PluginMgr.Current.Language, uri_path);
                    Framework.UTrace.TraceOut.Error(e);
                }
            }
        }


        /// <summary>
        /// Ends the dialog with code 0, which ShowMessageBox turns into false.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Hidden;
            DialogTask.EndDialogCommand.Execute(0, this);
        }

        /// <summary>
        /// Ends the dialog with code 1, the only code ShowMessageBox turns into true.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Hidden;
            DialogTask.EndDialogCommand.Execute(1, this);
        }

        /// <summary>
        /// Runs the tutorial command against the main window; the dialog is left open.
        /// </summary>
        private void optionsButton_Click(object sender, RoutedEventArgs e)
        {
            // send user to tutorial
            PluginCommands.TutorialCommand.Execute(null, Application.Current.MainWindow);
        }

        #region Set Data Properties
        /// <summary>
        /// Hides the inherited Title inside this class so that Show's assignment goes through this
        /// setter to the base property.
        /// </summary>
        private string Title
        {
            set
            {
                base.Title = value;
            }
        }

        private string OkButtonText
        {
            set
            {
                _OKButton.Content = value;
            }
        }

        private string CancelButtonText
        {
            set
            {
                _CancelButton.Content = value;
            }
        }

        /// <summary>
        /// Passing true applies SetButtonBehaviors for the Escape key before the modal loop starts;
        /// the directional Show passes false so its own default and cancel choices are not
        /// overwritten.
        /// </summary>
        private bool ShowMessageBox( bool setCancelButton )
        {
            if (setCancelButton )
            {
                SetButtonBehaviors();
            }
            int ret = base.ShowDialog();
            if (ret == 1)
                return true;

            return false;
        }

        private void SetButtonBehaviors()
        {
            // With Cancel shown, Escape maps to Cancel; with only OK shown, Escape maps to OK,
            // which also gets focus; if neither is visible nothing is set.
            if( _CancelButton.Visibility == Visibility.Visible )
            {
                // If there is a Cancel - then cancel must be allowed via keyboard
                _CancelButton.IsCancel = true;
            }
            else if( _OKButton.Visibility == Visibility.Visible )
            {
                // If there is not a cancel, then the OK button must be the cancel button
                _OKButton.IsCancel = true;
                _OKButton.Focus();
            }
        }

        /// <summary>
        /// Exactly one of the two buttons ends up as default (Enter) and gets focus, whether or not
        /// Cancel is shown.
        /// </summary>
        private void SetDefaultButton(bool isCancelButton)
        {
            if( isCancelButton )
            {
                this._CancelButton.IsDefault = true;
                this._OKButton.IsDefault = false;
                this._CancelButton.Focus();
            }
            else
            {
                this._OKButton.IsDefault = true;
                this._CancelButton.IsDefault = false;
                this._OKButton.Focus();
            }
        }

        /// <summary>
        /// Exactly one of the two buttons ends up responding to Escape.
        /// </summary>
        private void SetCancelButton(bool isCancelButton)
        {
            if (isCancelButton)
            {
                this._CancelButton.IsCancel = true;
                this._OKButton.IsCancel = false;
            }
            else
            {
                this._OKButton.IsCancel = true;
                this._CancelButton.IsCancel = false;
            }
        }

        private bool ShowCancelButton
        {
            set
            {
                // Collapsed rather than Hidden, so a hidden Cancel takes no room in the button
                // row; the other Show* setters follow the same rule.
                _CancelButton.Visibility = value
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }

        private bool ShowCheckBox
        {
            set
            {
                _CheckBox.Visibility = value
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }

        private bool ShowLogo
        {
            set 
            {
                _QFlixLogo.Visibility = value
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }

        private bool ShowOptionsButton
        {
            set 
            {
                _OptionsButton.Visibility = value
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }

        private string CheckBoxText
        {
            set
            {
                _CheckBox.Content = value;
            }
        }

        private bool isChecked
        {
            get
            {
                // Reads IsChecked.Value, so the check box is expected to hold true or false here,
                // not the indeterminate null state.
                return _CheckBox.IsChecked.Value;
            }
            set
            {
                _CheckBox.IsChecked = value;
            }
        }

        private void OnNavigate(object sender, RoutedEventArgs args)
        {
            // The dialog is closed with result 0 before the browser opens, so following a plain
            // link counts as not confirmed.
            DialogResult = 0;
            this.Close();
            string uri = (sender as Hyperlink).NavigateUri.AbsoluteUri;
            CommonUtility.BrowserNavigateTo(uri);
        }

        private void SetMessages(params string[] strs)
        {
            if (strs == null)
                return;

            // The fixed message block is collapsed; every message is added as its own parsed
            // TextBlock below.
            _message.Visibility = Visibility.Collapsed;

            // Doubled braces are string.Format escapes, so the markup receives {DynamicResource
            // TextBlockStyle} and only {0} is replaced by the wrapped inlines.
            string template = @"<TextBlock xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' Style='{{DynamicResource TextBlockStyle}}'><TextBlock.Inlines>{0}</TextBlock.Inlines></TextBlock>";
            for (int i = 0; i < strs.Length; ++i)
            {
                // Null and empty entries are skipped, so they add no block; a call with no strings
                // shows no message at all.
                if (string.IsNullOrEmpty(strs[i]) == false)
                {
                    string inlines = TextFormatter.WrapInlines(strs[i]);
                    string xaml = string.Format(template, inlines);

                    StringReader strReader = new StringReader(xaml);
                    XmlReader xmlReader = XmlReader.Create(strReader);
                    TextBlock message = (TextBlock)XamlReader.Load(xmlReader);

                    foreach (Inline inline in message.Inlines)
                    {
                        Hyperlink hlLink = inline as Hyperlink;
                        if (hlLink != null)
                        {
                            hlLink.Style = this.FindResource("HyperlinkStyle") as Style;
                            if (string.IsNullOrEmpty(hlLink.Name) == false
                                && HyperLinkEventMap.ContainsKey(hlLink.Name))
                            {
                                // The lambda reads hlLink.Name when clicked and passes this
                                // dialog, not the link, as the sender to the mapped handler.
                                hlLink.Click += (sender, args) => { HyperLinkEventMap[hlLink.Name](this, args); };
                            }
                            else
                            {
                                // Links with no Name, or a Name not in the map, open their
                                // NavigateUri through OnNavigate.
                                hlLink.Click += OnNavigate;
                            }
                        }
                    }
                    _msgContentArea.Children.Add(message);
                }
            }
        }
        #endregion

        /// <summary>
        /// Matches the first Show overload so it can be passed to Dispatcher.Invoke;
        /// MessageBoxDirectionDelegate does the same for the directional overload.
        /// </summary>
        private delegate bool MessageBoxDelegate(string title, bool showCancel, string okBtnText, string cancelBtnText, bool showLogo, bool showOption, bool showCheckBox,
                                                 string checkBoxText, params string[] msgTexts);
        private delegate bool MessageBoxDirectionDelegate(string title, bool showCancel, string okBtnText, string cancelBtnText, CancelButtonDirection cancelBtnDirection,
                                                 bool isCancelButtonAsDefault, bool isCancelButtonAsCancel, bool showLogo, bool showOption, bool showCheckBox, string checkBoxText, params string[] msgTexts);
        /// <summary>
        /// Default leaves the button row's FlowDirection as the markup sets it; Left and Right
        /// force RightToLeft and LeftToRight.
        /// </summary>
        public enum CancelButtonDirection{Default, Left, Right};
        /// <summary>
        /// Shows an OK-only dialog. Off the UI thread, the title goes as the first dispatcher
        /// argument and the array fills the remaining parameters in order, with msgTexts as the
        /// last element becoming Show's params array.
        /// </summary>
        public static bool ShowEx(string title, string okBtnText, params string[] msgTexts)
        {
            if (Application.Current.Dispatcher.CheckAccess())
            {
                return Show(title, false, okBtnText, string.Empty, false, false, false, string.Empty, msgTexts);
            }
            object[] args = new object[] { false, okBtnText, string.Empty, false, false, false, string.Empty, msgTexts };
            // Invoke is synchronous at SystemIdle priority: the caller blocks until the dispatcher
            // has finished higher-priority work and the dialog has closed, and the boxed bool
            // comes back as object.
            object o = Application.Current.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new MessageBoxDelegate(Show), title, args);
            return Convert.ToBoolean(o);
        }

        /// <summary>
        /// Same as the OK-only overload, with Cancel shown when showCancel is true.
        /// </summary>
        public static bool ShowEx(string title, bool showCancel, string okBtnText, string cancelBtnText, params string[] msgTexts)
        {
            if (Application.Current.Dispatcher.CheckAccess())
            {
                return Show(title, showCancel, okBtnText, cancelBtnText, false, false, false, string.Empty, msgTexts);
            }
            object[] args = new object[] { showCancel, okBtnText, cancelBtnText, false, false, false, string.Empty, msgTexts };
            object o = Application.Current.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new MessageBoxDelegate(Show), title, args);
            return Convert.ToBoolean(o);
        }

        /// <summary>
        /// Forwards the button direction and default and cancel choices to the directional Show,
        /// using MessageBoxDirectionDelegate when marshalled.
        /// </summary>
        public static bool ShowEx(string title, CancelButtonDirection cancelBtnDirection, bool isCancelButtonAsDefault, bool isCancelButtonAsCancel, 
            bool showCancel, string okBtnText, string cancelBtnText, params string[] msgTexts)
        {
            if (Application.Current.Dispatcher.CheckAccess())
            {
                return Show(title, showCancel, okBtnText, cancelBtnText, cancelBtnDirection, isCancelButtonAsDefault, isCancelButtonAsCancel, false, false, false, string.Empty, msgTexts);
            }
            object[] args = new object[] { showCancel, okBtnText, cancelBtnText, cancelBtnDirection, isCancelButtonAsDefault, isCancelButtonAsCancel, false, false, false, string.Empty, msgTexts };
            object o = Application.Current.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new MessageBoxDirectionDelegate(Show), title, args);
            return Convert.ToBoolean(o);
        }

        /// <summary>
        /// Adds the logo flag; options button and check box stay off.
        /// </summary>
        public static bool ShowEx(string title, bool showCancel, string okBtnText, string cancelBtnText, bool showLogo, params string[] msgTexts)
        {
            if( Application.Current.Dispatcher.CheckAccess() )
            {
                return Show(title, showCancel, okBtnText, cancelBtnText, showLogo, false, false, string.Empty, msgTexts);
            }
            object[] args = new object[] { showCancel, okBtnText, cancelBtnText, showLogo, false, false, string.Empty, msgTexts };
            object o = Application.Current.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new MessageBoxDelegate(Show), title, args);
            return Convert.ToBoolean(o);
        }

        /// <summary>
        /// Adds the options button flag; the check box stays off.
        /// </summary>
        public static bool ShowEx(string title, bool showCancel, string okBtnText, string cancelBtnText, bool showLogo, bool showOption, params string[] msgTexts)
        {
            if( Application.Current.Dispatcher.CheckAccess() )
            {
                return Show(title, showCancel, okBtnText, cancelBtnText, showLogo, showOption, false, string.Empty, msgTexts);
            }
            object[] args = new object[] { showCancel, okBtnText, cancelBtnText, showLogo, showOption, false, string.Empty, msgTexts };
            object o = Application.Current.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new MessageBoxDelegate(Show), title, args);
            return Convert.ToBoolean(o);
        }

        /// <summary>
        /// Exposes every flag of the first Show overload, but the check box state is not returned
        /// to the caller.
        /// </summary>
        public static bool ShowEx(string title, bool showCancel, string okBtnText, string cancelBtnText, bool showLogo, bool showOption, 
                             bool showCheckBox, string checkBoxText, params string[] msgTexts)
        {
            if( Application.Current.Dispatcher.CheckAccess() )
            {
                return Show(title, showCancel, okBtnText, cancelBtnText, showLogo, showOption, showCheckBox, checkBoxText, msgTexts);
            }
            object[] args = new object[] { showCancel, okBtnText, cancelBtnText, showLogo, showOption, showCheckBox, checkBoxText, msgTexts };
            object o = Application.Current.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new MessageBoxDelegate(Show), title, args);
            return Convert.ToBoolean(o);
        }

        public static bool ShowEx(string title, bool showCancel, string okBtnText, string cancelBtnText, bool showLogo, bool showOption,
                             bool showCheckBox, string checkBoxText, out bool isChecked, params string[] msgTexts)
        {
            // init
            isChecked = false;

            // call out
            if (Application.Current.Dispatcher.CheckAccess())
            {
                return Show(title, showCancel, okBtnText, cancelBtnText, showLogo, showOption, showCheckBox, checkBoxText, out isChecked, msgTexts);
            }
            // The check box state comes back through a local, as an out parameter can't be used
            // in the marshalled call.
            bool checkedOnDispatcher = false;
            object o = Application.Current.Dispatcher.Invoke(DispatcherPriority.SystemIdle, (Func<bool>)delegate
            {
                return Show(title, showCancel, okBtnText, cancelBtnText, showLogo, showOption, showCheckBox, checkBoxText, out checkedOnDispatcher, msgTexts);
            });
            // Safe to read here because Invoke has already run the delegate to completion on the
            // dispatcher.
            isChecked = checkedOnDispatcher;
            return Convert.ToBoolean(o);
        }

        public static bool Show(string title, bool showCancel, string okBtnText, string cancelBtnText, bool showLogo, bool showOption, 
                                 bool showCheckBox, string checkBoxText, params string[] msgTexts)
        {
            // A new dialog is built for every call, so no state carries over from one message box
            // to the next.
            MessageBox msgBox = new MessageBox();
            msgBox.Title = title;
            msgBox.SetMessages(msgTexts);
            msgBox.OkButtonText = okBtnText;
            msgBox.ShowCancelButton = showCancel;      
            if (showCancel)
            {
                msgBox.CancelButtonText = cancelBtnText ;
            }
            msgBox.ShowCheckBox = showCheckBox;     
            if (showCheckBox)
            {
                msgBox.CheckBoxText = checkBoxText;
            }
            msgBox.ShowLogo = showLogo;
            msgBox.ShowOptionsButton = showOption;
            // The button row is centered only when the dialog has nothing but OK; for example,
            // showCancel = false, showOption = false, showCheckBox = false gives Center, and
            // setting any one to true gives Right. The logo does not affect this.
            if (!showCancel && !showOption && !showCheckBox)
            {
                msgBox.DialogButtons.HorizontalAlignment = HorizontalAlignment.Center;
            }
            else
            {
                msgBox.DialogButtons.HorizontalAlignment = HorizontalAlignment.Right;
            }
        
            return ( msgBox.ShowMessageBox(true) );  // SetCancel == set the OK Button to default, and the cancel button to the cancel button
        }

        public static bool Show(string title, bool showCancel, string okBtnText, string cancelBtnText, bool showLogo, bool showOption,
                                 bool showCheckBox, string checkBoxText, out bool isChecked, params string[] msgTexts)
        {
            MessageBox msgBox = new MessageBox();
            msgBox.Title = title;
            msgBox.SetMessages(msgTexts);
            msgBox.OkButtonText = okBtnText;
            msgBox.ShowCancelButton = showCancel;
            if (showCancel)
            {
                msgBox.CancelButtonText = cancelBtnText;
            }
            msgBox.ShowCheckBox = showCheckBox;
            if (showCheckBox)
            {
                msgBox.CheckBoxText = checkBoxText;
            }
            msgBox.ShowLogo = showLogo;
            msgBox.ShowOptionsButton = showOption;
            if (!showCancel && !showOption && !showCheckBox)
            {
                msgBox.DialogButtons.HorizontalAlignment = HorizontalAlignment.Center;
            }
            else
            {
                msgBox.DialogButtons.HorizontalAlignment = HorizontalAlignment.Right;
            }

            // The check box is read after the modal call returns, so isChecked reflects its state
            // when the dialog closed, whichever button closed it.
            bool ret = (msgBox.ShowMessageBox(true));  // SetCancel == set the OK Button to default, and the cancel button to the cancel button

            // check box
            isChecked = msgBox.isChecked;

            return ret;
        }
        /// <summary>
        /// Unlike the other Show overloads, the default and Escape buttons come from the arguments
        /// and the button order can be flipped; ShowMessageBox(false) keeps those settings.
        /// </summary>
        public static bool Show(string title, bool showCancel, string okBtnText, string cancelBtnText, CancelButtonDirection cancelBtnDirection, bool isCancelButtonAsDefault, bool isCancelButtonAsCancel,
                                bool showLogo, bool showOption, bool showCheckBox, string checkBoxText, params string[] msgTexts)
        {
            MessageBox msgBox = new MessageBox();
            msgBox.Title = title;
            msgBox.SetMessages(msgTexts);
            msgBox.OkButtonText = okBtnText;
            msgBox.ShowCancelButton = showCancel;
            if (showCancel)
            {
                msgBox.CancelButtonText = cancelBtnText;
            }
            // Applied even when Cancel is hidden, so a caller asking for Cancel as default should
            // also pass showCancel = true.
            msgBox.SetDefaultButton(isCancelButtonAsDefault);
            msgBox.SetCancelButton(isCancelButtonAsCancel);
            msgBox.ShowCheckBox = showCheckBox;
            if (showCheckBox)
            {
                msgBox.CheckBoxText = checkBoxText;
            }
            msgBox.ShowLogo = showLogo;
            msgBox.ShowOptionsButton = showOption;
            if (!showCancel && !showOption && !showCheckBox)
            {
                msgBox.DialogButtons.HorizontalAlignment = HorizontalAlignment.Center;
            }
            else
            {
                msgBox.DialogButtons.HorizontalAlignment = HorizontalAlignment.Right;
            }
            if (cancelBtnDirection == CancelButtonDirection.Left)
            {
                msgBox.DialogButtons.FlowDirection = FlowDirection.RightToLeft;
            }
            else if (cancelBtnDirection == CancelButtonDirection.Right)
            {
                msgBox.DialogButtons.FlowDirection = FlowDirection.LeftToRight;
            }
            return (msgBox.ShowMessageBox(false));
        }
    }
}
