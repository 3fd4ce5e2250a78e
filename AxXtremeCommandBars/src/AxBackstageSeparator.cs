/*
 * Hosts the ActiveX backstage separator, identified by its class id, inside a Windows Forms
 * AxHost. AxHost calls AttachInterfaces to load the control's interface into ocx, then CreateSink
 * to connect an event sink through a connection point, and DetachSink to disconnect it. Vertical
 * and AboutBox forward to ocx and throw InvalidActiveXStateException while ocx is null.
 */
namespace AxXtremeCommandBars
{
	using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.ComponentModel;
	using XtremeCommandBars;

	[AxHost.ClsidAttribute("{0274003f-5ef4-4733-825e-bc5d58e1aa28}")]
	[DesignTimeVisible(true)]
	public class AxBackstageSeparator: AxHost
	{
		XtremeCommandBars._DBackstageSeparator ocx;
		AxBackstageSeparatorEventMulticaster eventMulticaster;
		ConnectionPointCookie cookie;

		/// <summary>
		/// The base constructor receives the same class id as the ClsidAttribute.
		/// </summary>
		public AxBackstageSeparator() : base("0274003f-5ef4-4733-825e-bc5d58e1aa28")
		{
			// Registers AboutBox as the method AxHost uses to show the control's about box.
			SetAboutBoxDelegate(new System.Windows.Forms.AxHost.AboutBoxDelegate(AboutBox));
		}

		[DispId(1), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool Vertical
		{
			get 
			{
				if( ocx == null ) 
				{
					throw new InvalidActiveXStateException("Vertical", ActiveXInvokeKind.PropertyGet);
				}
				return ocx.Vertical;
			} 
			set 
			{
				if( ocx == null ) 
				{
					throw new InvalidActiveXStateException("Vertical", ActiveXInvokeKind.PropertySet);
				}
				ocx.Vertical = value;
			}
		}

		public virtual void AboutBox()
		{
			if( ocx == null )
			{
				throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AboutBox", ActiveXInvokeKind.MethodInvoke);
			}
			ocx.AboutBox();
		}
		protected override void CreateSink()
		{
			try 
			{	
				eventMulticaster = new AxBackstageSeparatorEventMulticaster(this);
				// The cookie holds the connection between the control's event source and the
				// multicaster until DetachSink disconnects it.
				cookie = new ConnectionPointCookie(ocx, eventMulticaster, typeof(XtremeCommandBars._DBackstageSeparatorEvents));
			}
			catch(Exception) 
			{
			}
		}

		protected override void DetachSink()
		{
			try 
			{	
				// Exceptions here are caught and ignored, including the case where CreateSink
				// never assigned a cookie.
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
				// If the cast throws, the exception is ignored and ocx stays null, so Vertical and
				// AboutBox then throw InvalidActiveXStateException.
				ocx = (XtremeCommandBars._DBackstageSeparator)GetOcx();
			}
			catch(Exception) 
			{
			}
		}
	}
}
