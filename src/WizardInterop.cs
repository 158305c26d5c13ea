/*
 * Exposes a COM-visible dual interface whose members forward editor operations over .NET Remoting
 * IPC to an IRemote object at a fixed ipc URI. Creating a Wizard registers a client IPC channel
 * once per process and stores the proxy in a static field shared by every instance. Some members
 * first check whether a named mutex already exists and return fallback values when it does not;
 * the others call the proxy directly.
 */
using System;
using Remote;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting;
using System.Threading;
using System.Runtime.InteropServices;

namespace AdminScriptEditor
{

	[Guid("84066B05-1794-34C9-9675-5E6F2DA2BD90"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IWizard
	{
		void OpenScript(string file);

		bool IsScriptOpen();

		bool IsAseRunning();

		bool SelectRegion(string region);

		bool SelectRegionContaining(string region);

		bool ExpandRegion(string region);

		bool CollapseRegion(string region);

		int InsertText(string text);

		string ASEEdition { get; }

		string CurrentScriptPath { get; }

		string ASEVersion { get; }

		string LanguageType { get; }

		string AllText { get; }

		int TextLength { get; }

		string SelectedText { get; }

		int SelectedTextLength { get; set; }

		int CursorPosition { get; set; }
	}
	[ClassInterface(ClassInterfaceType.None), ProgId("AdminScriptEditor.Wizard"), Guid("84066B05-1794-34C9-9675-5E6F2DA2BD89")]
	public class Wizard : IWizard
	{
		/// <summary>
		/// Static, so each new Wizard replaces the proxy used by all instances.
		/// </summary>
		private static IRemote obj;
		public Wizard()
		{
			// Registering a second channel named "ipc" would throw, so a channel is registered
			// only when none exists yet.
			if (ChannelServices.GetChannel("ipc") == null)
				ChannelServices.RegisterChannel(new IpcChannel(), false);
			obj = (IRemote) (Activator.GetObject(typeof(IRemote), "ipc://localhost/wizardinterop.rem"));
			if ((obj != null) && IsAseRunning())
		    {
		        // The result is discarded; this makes a first call on the proxy, and only when the
		        // mutex exists.
		        obj.IsScriptOpen();
		    }
		}

        public bool SelectRegion(string region)
		{
            return obj.SelectRegion(region);
		}
		
        public bool SelectRegionContaining(string region)
		{
            return obj.SelectRegionContaining(region);
		}
		
        public bool CollapseRegion(string region)
		{
            return obj.CollapseRegion(region);
		}
		
        public bool ExpandRegion(string region)
		{
            return obj.ExpandRegion(region);
		}
		
		public void OpenScript(string file)
		{
			obj.OpenScript(file);
		}
		
		public bool IsScriptOpen()
		{
            if (!IsAseRunning())
                return false;

			return obj.IsScriptOpen();
		}

		public bool IsAseRunning()
		{
			bool isNew;
			// isNew is true when this call created the mutex, meaning no other process held it;
			// Close releases only this handle.
			Mutex mtx = new Mutex(false, "iTAse", out isNew);
			mtx.Close();
			return !isNew;
		}

		public int InsertText(string text)
		{
			// Returns 1 when not running, 2 when no script is open, otherwise the remote result.
			if(!IsAseRunning())
                return 1;

			if(!IsScriptOpen())
				return 2;

			return obj.InsertText(text);
		}

		public string LanguageType
		{
			get 
			{
				if(!IsAseRunning())
                    return "None";

				return obj.LanguageType;
			}
		}

		public string CurrentScriptPath
		{
			get { return obj.CurrentScriptPath; }
		}

		public string ASEEdition
		{
			get { return obj.ASEEdition; }
		}

		public string ASEVersion
		{
			get { return obj.ASEVersion; }
		}

		public string AllText
		{
			get { return obj.AllText; }
		}
		
		public int TextLength
		{
			get { return obj.TextLength; }
		}

		public string SelectedText
		{
			get { return obj.SelectedText; }
		}

		public int SelectedTextLength
		{
			get { return obj.SelectedTextLength; }
			set { obj.SelectedTextLength = value; }
		}

		public int CursorPosition
		{
			get { return obj.CursorPosition; }
			set { obj.CursorPosition = value;   }
		}
	}
}
