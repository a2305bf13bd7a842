/*
 * Declares a three-member ButtonID enum and delegate signatures taking a double, an ID with a
 * double, or no arguments.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace Welrano.CinePlayer.RxUI
{
	public enum ButtonID { Start, End, Current };
	public delegate void ClickToDelegate( double newValue );
	public delegate void DragOverDelegate( ButtonID id, double newValue );
	public delegate void DragStartedDelegate( double newValue );
	public delegate void DraggingDelegate( double newValue );
	public delegate void EndDelegate();
	public delegate void ResizeDelegate();
}
