/*
 * Declares the delegate types behind the program's events and callbacks. Most follow the
 * sender-plus-arguments pattern, with one argument class per event. The floor object handlers
 * instead pass the affected FloorObject directly or pass nothing. PaintMethod hands over only the
 * Graphics to draw on.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SeatingArrangement
{
	public delegate void SelectedPanelChangedDelegate(object source, SelectedPanelChangedEventArgs e);
	public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);
	public delegate void KeyPressedEventHandler(object o, KeyPressEventArgs e);
	public delegate void GuestPartyAddEventHandler(object source, GuestPartyEventArgs ea);
	public delegate void ValueChangedDelegate(object sender, ValueChangedEventArgs ea);
	public delegate void FloorObjectAddedHandler(FloorObject fo);
	public delegate void FloorObjectRemovedHandler(FloorObject fo);
	/// <summary>
	/// Takes no arguments, so a handler learns only that the collection changed and must read the
	/// new contents itself.
	/// </summary>
	public delegate void FloorObjectCollectionChangedHandler();
	public delegate void FloorObjectFocusHandler(FloorObject fo);
	public delegate void SelectionChangedEventHandler(object o, SelectedFloorObjectsEventArgs e);
	public delegate void ValidationDelegate(object sender, ValidationEventArgs e);
	public delegate void FloorObjectPropertiesChangedHandler(object o, EventArgs e);
	public delegate void TextBoxIntegerActionHandler(object o, EventArgs e);
	public delegate void TextBoxIntegerValidLengthHandler(object o, TextBoxIntegerValidLengthEventArgs e);
	public delegate void PropertyFormattingEventHandler(object sender, PropertyFormattingEventArgs ea);
	public delegate void PropertyParsingEventHandler(object sender, PropertyParsingEventArgs ea);
	public delegate void BoundsChangedEventHandler(object o, SelectedFloorObjectsEventArgs e);

    public delegate void CommandHistoryChangedHandler(object o, CommandHistoryChangedEventArgs e);

    /// <summary>
    /// The true argument makes any use of this type a compile error rather than a warning.
    /// MethodInvoker has the same void, parameterless signature.
    /// </summary>
    [Obsolete("Use System.Windows.Forms.MethodInvoker instead", true)]
	public delegate void UpdateGuiDelegate();
	public delegate void ZoomLevelChangedHandler(object o, ZoomLevelChangedEventArgs e);
	public delegate void ControlClickDelegate(object source, EventArgs e);
	public delegate void ToolBoxToolClickedDelegate(object source, ToolBoxToolClickedEventArgs e);
	public delegate void FloorMouseMovedHandler(object o, FloorMouseMovedEventArgs e);
	public delegate void CollapseChangeDelegate(object source, CollapseChangeEventArgs e);
	/// <summary>
	/// Receives only a Graphics, so the caller decides which surface the drawing goes to.
	/// </summary>
	public delegate void PaintMethod(Graphics g);
}
