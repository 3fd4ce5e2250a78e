// Stand-in for the event-argument classes of the Codejock CommandBars ActiveX control wrapper
// (AxXtremeCommandBars._DCommandBarsEvents_*Event and _DCommandBarsFrameEvents_*Event), the arguments of
// 006's event-handler delegates. Execute and Update carry the control; nothing reads the others, so they
// are empty.
namespace AxXtremeCommandBars
{
	using XtremeCommandBars;

	/// <summary>
	/// Arguments of Execute: the control that was clicked.
	/// </summary>
	public class _DCommandBarsEvents_ExecuteEvent
	{
		public CommandBarControl control;

		public _DCommandBarsEvents_ExecuteEvent(CommandBarControl control)
		{
			this.control = control;
		}
	}

	/// <summary>
	/// Arguments of Update: the control about to be shown, whose state the handler sets.
	/// </summary>
	public class _DCommandBarsEvents_UpdateEvent
	{
		public CommandBarControl control;

		public _DCommandBarsEvents_UpdateEvent(CommandBarControl control)
		{
			this.control = control;
		}
	}

	/// <summary>
	/// These classes have no fields or constructor here, unlike the event classes the .NET ActiveX
	/// importer generates, which hold each event parameter as a public field set by the
	/// constructor.
	/// </summary>
	public class _DCommandBarsEvents_CommandBarKeyDownEvent
	{
	}

	public class _DCommandBarsEvents_ControlNotifyEvent
	{
	}

	public class _DCommandBarsEvents_ControlRButtonUpEvent
	{
	}

	public class _DCommandBarsEvents_ControlSelectedEvent
	{
	}

	public class _DCommandBarsEvents_CustomizationEvent
	{
	}

	public class _DCommandBarsEvents_CustomizationAddToolBarEvent
	{
	}

	public class _DCommandBarsEvents_CustomizationDeleteToolBarEvent
	{
	}

	public class _DCommandBarsEvents_CustomizationResetToolBarEvent
	{
	}

	public class _DCommandBarsEvents_GetActiveDocumentIDEvent
	{
	}

	public class _DCommandBarsEvents_GetClientBordersWidthEvent
	{
	}

	public class _DCommandBarsEvents_InitCommandsPopupEvent
	{
	}

	public class _DCommandBarsEvents_OLECompleteDragEvent
	{
	}

	public class _DCommandBarsEvents_OLEStartDragEvent
	{
	}

	public class _DCommandBarsEvents_RepositionAlignedControlsEvent
	{
	}

	public class _DCommandBarsEvents_ResizeClientEvent
	{
	}

	public class _DCommandBarsEvents_ToolBarContextMenuEvent
	{
	}

	public class _DCommandBarsEvents_ToolBarVisibleChangedEvent
	{
	}

	public class _DCommandBarsEvents_TrackingModeChangedEvent
	{
	}

	public class _DCommandBarsFrameEvents_CommandBarKeyDownEvent
	{
	}

	public class _DCommandBarsFrameEvents_ControlNotifyEvent
	{
	}

	public class _DCommandBarsFrameEvents_ControlRButtonUpEvent
	{
	}

	public class _DCommandBarsFrameEvents_ControlSelectedEvent
	{
	}

	public class _DCommandBarsFrameEvents_CustomizationEvent
	{
	}

	public class _DCommandBarsFrameEvents_CustomizationAddToolBarEvent
	{
	}

	public class _DCommandBarsFrameEvents_CustomizationDeleteToolBarEvent
	{
	}

	public class _DCommandBarsFrameEvents_CustomizationResetToolBarEvent
	{
	}

	public class _DCommandBarsFrameEvents_ExecuteEvent
	{
	}

	public class _DCommandBarsFrameEvents_GetActiveDocumentIDEvent
	{
	}

	public class _DCommandBarsFrameEvents_GetClientBordersWidthEvent
	{
	}

	public class _DCommandBarsFrameEvents_InitCommandsPopupEvent
	{
	}

	public class _DCommandBarsFrameEvents_OLECompleteDragEvent
	{
	}

	public class _DCommandBarsFrameEvents_OLEStartDragEvent
	{
	}

	public class _DCommandBarsFrameEvents_RepositionAlignedControlsEvent
	{
	}

	public class _DCommandBarsFrameEvents_ResizeClientEvent
	{
	}

	public class _DCommandBarsFrameEvents_ToolBarContextMenuEvent
	{
	}

	public class _DCommandBarsFrameEvents_ToolBarVisibleChangedEvent
	{
	}

	public class _DCommandBarsFrameEvents_TrackingModeChangedEvent
	{
	}

	public class _DCommandBarsFrameEvents_UpdateEvent
	{
	}
}
