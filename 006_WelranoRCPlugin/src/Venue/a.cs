using System.Windows;
using System.Windows.Controls;

using Framework;
using UTrace = Framework.UTrace;

namespace Welrano.RCPlugin.Venue
{
}
