// Stand-in for the backstage button ActiveX control wrapper of the Codejock CommandBars
// (AxXtremeCommandBars.AxBackstageButton): AxHost-based like 006's AxBackstageSeparator, with the events
// its multicaster raises. Nothing shows a backstage button.
namespace AxXtremeCommandBars
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using XtremeCommandBars;

	/// <summary>
	/// The CLSID in this attribute must match the string passed to the base constructor. The control's
	/// own class id is not in the code; this one is new and names no installed control.
	/// </summary>
	[AxHost.ClsidAttribute("{6fb834b4-5fd9-4e2a-bbcd-af3abdf577fd}")]
	[DesignTimeVisible(true)]
	public class AxBackstageButton: AxHost
	{
		XtremeCommandBars._DBackstageButton ocx;
		AxBackstageButtonEventMulticaster eventMulticaster;
		ConnectionPointCookie cookie;

		public AxBackstageButton() : base("6fb834b4-5fd9-4e2a-bbcd-af3abdf577fd")
		{
		}

		public event EventHandler ClickEvent;
		public event _DBackstageButtonEvents_MouseDownEventHandler MouseDownEvent;
		public event _DBackstageButtonEvents_MouseMoveEventHandler MouseMoveEvent;
		public event _DBackstageButtonEvents_MouseUpEventHandler MouseUpEvent;
		public event _DBackstageButtonEvents_KeyDownEventHandler KeyDownEvent;
		public event _DBackstageButtonEvents_KeyPressEventHandler KeyPressEvent;
		public event _DBackstageButtonEvents_KeyUpEventHandler KeyUpEvent;
		public event EventHandler DropDown;
		public event _DBackstageButtonEvents_OLEDragOverEventHandler OLEDragOver;
		public event _DBackstageButtonEvents_OLEDragDropEventHandler OLEDragDrop;

		internal void RaiseOnClickEvent(object sender, EventArgs e)
		{
			if (ClickEvent != null) ClickEvent(sender, e);
		}

		internal void RaiseOnMouseDownEvent(object sender, _DBackstageButtonEvents_MouseDownEvent e)
		{
			if (MouseDownEvent != null) MouseDownEvent(sender, e);
		}

		internal void RaiseOnMouseMoveEvent(object sender, _DBackstageButtonEvents_MouseMoveEvent e)
		{
			if (MouseMoveEvent != null) MouseMoveEvent(sender, e);
		}

		internal void RaiseOnMouseUpEvent(object sender, _DBackstageButtonEvents_MouseUpEvent e)
		{
			if (MouseUpEvent != null) MouseUpEvent(sender, e);
		}

		internal void RaiseOnKeyDownEvent(object sender, _DBackstageButtonEvents_KeyDownEvent e)
		{
			if (KeyDownEvent != null) KeyDownEvent(sender, e);
		}

		internal void RaiseOnKeyPressEvent(object sender, _DBackstageButtonEvents_KeyPressEvent e)
		{
			if (KeyPressEvent != null) KeyPressEvent(sender, e);
		}

		internal void RaiseOnKeyUpEvent(object sender, _DBackstageButtonEvents_KeyUpEvent e)
		{
			if (KeyUpEvent != null) KeyUpEvent(sender, e);
		}

		internal void RaiseOnDropDown(object sender, EventArgs e)
		{
			if (DropDown != null) DropDown(sender, e);
		}

		internal void RaiseOnOLEDragOver(object sender, _DBackstageButtonEvents_OLEDragOverEvent e)
		{
			if (OLEDragOver != null) OLEDragOver(sender, e);
		}

		internal void RaiseOnOLEDragDrop(object sender, _DBackstageButtonEvents_OLEDragDropEvent e)
		{
			if (OLEDragDrop != null) OLEDragDrop(sender, e);
		}

		protected override void CreateSink()
		{
			try 
			{	
				eventMulticaster = new AxBackstageButtonEventMulticaster(this);
				cookie = new ConnectionPointCookie(ocx, eventMulticaster, typeof(XtremeCommandBars._DBackstageButtonEvents));
			}
			catch(Exception) 
			{
			}
		}

		protected override void DetachSink()
		{
			try 
			{	
				cookie.Disconnect();
			}
			catch(Exception) 
			{
			}
		}

		protected override void AttachInterfaces()
		{
			try 
			{	
				ocx = (XtremeCommandBars._DBackstageButton)GetOcx();
			}
			catch(Exception) 
			{
			}
		}
	}
}
