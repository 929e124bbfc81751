/*
 * Builds the floor-plan palette by creating one ToolBoxButton per ToolBoxTools value, each with an
 * icon and tooltip. The buttons are added in display order, two separators are inserted, and the
 * palette is split into two mutually exclusive groups chosen by the MaskTool and MaskZoom values.
 * SetDefaultTool is called last, once every button and group exists. Only undo and redo are kept
 * in fields, and read-only properties expose them so other code can change their state later.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
	/// <summary>
	/// All setup happens in the constructor. Apart from the two properties, the class adds nothing
	/// to ToolBoxBase beyond the buttons and groups built there.
	/// </summary>
	public class FloorPlanToolBox : ToolBoxBase
	{
		public FloorPlanToolBox ()
		{
			// Each button is built from its ToolBoxTools value. The groups below are built from
			// this toolbox and a mask, not from a list of buttons, so that value is what links a
			// button to a group.
			ToolBoxButton selectionArrowButton 	= new ToolBoxButton (ToolBoxTools.SelectionArrow);
			selectionArrowButton.Image 			= Resources.IconArrow32;
			selectionArrowButton.ToolTipText	= "Single Item Selection Tool";
			
			ToolBoxButton selectionPathButton 	= new ToolBoxButton (ToolBoxTools.SelectionPath);
			selectionPathButton.Image 			= Resources.IconLasso32;
			selectionPathButton.ToolTipText		= "Path Selection Rubberband";
			
			ToolBoxButton selectionRectButton 	= new ToolBoxButton (ToolBoxTools.SelectionRect);
			selectionRectButton.Image 			= Resources.IconMarquis32;
			selectionRectButton.ToolTipText		= "Rectangle Selection Rubberband";
			
			ToolBoxButton addTextLabelButton 	= new ToolBoxButton (ToolBoxTools.AddTextLabel);
			addTextLabelButton.Image			= Resources.IconText32;
			addTextLabelButton.ToolTipText		= "Add Text Label";
			
			ToolBoxButton addBarButton			= new ToolBoxButton (ToolBoxTools.AddBar);
			addBarButton.Image 					= Resources.IconAddBar;
			addBarButton.ToolTipText			= "Add Bar";
			
			ToolBoxButton addBuffetTableButton	= new ToolBoxButton (ToolBoxTools.AddBuffetTable);
			addBuffetTableButton.Image 			= Resources.IconAddBuffet;
			addBuffetTableButton.ToolTipText	= "Add Buffet Table";
			
			ToolBoxButton addDanceFloorButton	= new ToolBoxButton (ToolBoxTools.AddDanceFloor);
			addDanceFloorButton.Image			= Resources.IconAddDanceFloor;
			addDanceFloorButton.ToolTipText		= "Add Dance Floor";
			
			ToolBoxButton addExitButton			= new ToolBoxButton (ToolBoxTools.AddExit);
			addExitButton.Image					= Resources.IconAddExit;
			addExitButton.ToolTipText			= "Add Exit";
			
			ToolBoxButton addStageButton		= new ToolBoxButton (ToolBoxTools.AddStage);
			addStageButton.Image				= Resources.IconAddStage;
			addStageButton.ToolTipText			= "Add Stage";
			
			ToolBoxButton addTableOvalButton	= new ToolBoxButton (ToolBoxTools.AddTableOval);
			addTableOvalButton.Image			= Resources.IconAddTableRound;
			addTableOvalButton.ToolTipText		= "Add Oval Table";
			
			ToolBoxButton addTableRectButton	= new ToolBoxButton (ToolBoxTools.AddTableRect);
			addTableRectButton.Image			= Resources.IconAddTableRect;
			addTableRectButton.ToolTipText		= "Add Rect Table";
			
			ToolBoxButton addWallButton			= new ToolBoxButton (ToolBoxTools.AddWall);
			addWallButton.Image					= Resources.IconAddWall;
			addWallButton.ToolTipText			= "Add Wall";
			
			ToolBoxButton removeFloorObjectButton	= new ToolBoxButton (ToolBoxTools.RemoveFloorObject);
			removeFloorObjectButton.Image			= Resources.IconEraser32;
			removeFloorObjectButton.ToolTipText			= "Remove Floor Object";
			
			ToolBoxButton lockFloorPlanButton	= new ToolBoxButton (ToolBoxTools.LockFloorPlan);
			lockFloorPlanButton.Image			= Resources.IconLock32;
			lockFloorPlanButton.ToolTipText			= "Lock Floor Plan";
			// This is the only button here with CheckOnClick set. Each click flips its checked
			// state, so it stays pressed or released as a toggle.
			lockFloorPlanButton.CheckOnClick	= true;

			ToolBoxButton zoomInButton 			= new ToolBoxButton (ToolBoxTools.ZoomIn);
			zoomInButton.Image					= Resources.IconZoomIn;
			zoomInButton.ToolTipText			= "Zoom In";
			
			ToolBoxButton zoomOutButton			= new ToolBoxButton (ToolBoxTools.ZoomOut);
			zoomOutButton.Image 				= Resources.IconZoomOut;
			zoomOutButton.ToolTipText			= "Zoom Out";

			ToolBoxButton zoom100Button			= new ToolBoxButton (ToolBoxTools.Zoom100);
			zoom100Button.Image					= Resources.IconZoom100;
			zoom100Button.ToolTipText			= "Zoom 100%";
			
			ToolBoxButton zoomFitButton			= new ToolBoxButton (ToolBoxTools.ZoomFit);
			zoomFitButton.Image					= Resources.IconZoomFit;
			zoomFitButton.ToolTipText			= "Zoom To Fit";
			
			// Undo is stored in a field rather than a local so that the UndoButton property can
			// return it. It starts disabled because nothing has been done yet.
			undoButton							= new ToolBoxButton (ToolBoxTools.Undo);
			undoButton.Image					= Resources.IconUndo;
			undoButton.ToolTipText				= "Undo";
			undoButton.Enabled					= false;
			
			// Redo follows the same pattern as undo and also starts disabled. Code outside this
			// class must enable it through RedoButton.
			redoButton							= new ToolBoxButton (ToolBoxTools.Redo);
			redoButton.Image					= Resources.IconRedo;
			redoButton.ToolTipText				= "Redo";
			redoButton.Enabled					= false;
			
			// The array order is the order the buttons appear in the palette, with the lock button
			// first, undo and redo after the first separator and the zoom tools after the second.
			AddRange(new ToolStripItem[]{lockFloorPlanButton, 
														 selectionArrowButton, selectionPathButton, selectionRectButton,
											 			 addTextLabelButton, removeFloorObjectButton, addTableRectButton, addTableOvalButton,
											 			 addStageButton, addDanceFloorButton, addBuffetTableButton, addBarButton, addWallButton, addExitButton, new ToolStripHorzSeperator(),
											 			 undoButton, redoButton, new ToolStripHorzSeperator (),
											 			 zoomInButton, zoomOutButton, zoom100Button, zoomFitButton});
						
			// The group is created after AddRange, so the toolbox passed as this already holds
			// every button when the group is built from it.
			ToolBoxButtonGroup toolMask = new ToolBoxButtonGroup (this, ToolBoxTools.MaskTool);
			AddMutuallyExclusiveGroup (toolMask);
			
			// Zoom buttons get their own exclusive group, separate from the tool group, so picking
			// a zoom button and picking an edit tool are handled as independent choices.
			ToolBoxButtonGroup zoomMask = new ToolBoxButtonGroup (this, ToolBoxTools.MaskZoom);
			AddMutuallyExclusiveGroup (zoomMask);

			// This runs last, after all buttons and both groups are in place.
			SetDefaultTool ();
		}
		
		/// <summary>
		/// Returns the same instance that sits in the palette, so setting Enabled on it changes the
		/// visible button.
		/// </summary>
		public ToolBoxButton RedoButton
		{
			get { return redoButton; }
		}
		
		public ToolBoxButton UndoButton
		{
			get { return undoButton; }
		}
		
		/// <summary>
		/// Both fields are assigned once in the constructor and never reassigned here.
		/// </summary>
		private ToolBoxButton undoButton;
		private ToolBoxButton redoButton;
	}
}
