// Stand-in for the script editor, the host program that serves Remote.IRemote: it keeps one
// script in memory. Mono keeps named mutexes inside one process, so it runs in its caller's.
using System;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Text.RegularExpressions;
using System.Threading;
using Remote;

namespace Stubs
{
	public class Editor : MarshalByRefObject, IRemote
	{
		private Mutex running = new Mutex(false, "iTAse");
		private string script = "";

		public static Editor Start()
		{
			Editor editor = new Editor();
			if (ChannelServices.GetChannel("editor") == null)
				ChannelServices.RegisterChannel(new IpcServerChannel("editor", "localhost"), false);
			RemotingServices.Marshal(editor, "wizardinterop.rem");
			return editor;
		}

		public void Stop()
		{
			RemotingServices.Disconnect(this);
			running.Close();
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		public void OpenScript(string file)
		{
			script = File.ReadAllText(file);
			CurrentScriptPath = file;
			CursorPosition = 0;
			SelectedTextLength = 0;
		}

		public bool IsScriptOpen()
		{
			return CurrentScriptPath != null;
		}

		public bool IsAseRunning()
		{
			return true;
		}

		/// <summary>
		/// Start and length of the first region whose name fits, through its #endregion line.
		/// </summary>
		private int[] Region(Predicate<string> fits)
		{
			int start = -1, depth = 0;
			foreach (Match line in Regex.Matches(script, @"^[ \t]*#(end)?region(.*?)(?=\r?$)", RegexOptions.Multiline))
			{
				if (start < 0 && !line.Groups[1].Success && fits(line.Groups[2].Value.Trim()))
					start = line.Index;
				else if (start >= 0)
					depth += line.Groups[1].Success ? -1 : 1;
				if (depth < 0)
					return new int[] { start, line.Index + line.Length - start };
			}
			return null;
		}

		private bool Select(int[] region)
		{
			if (region == null)
				return false;
			CursorPosition = region[0];
			SelectedTextLength = region[1];
			return true;
		}

		public bool SelectRegion(string region)
		{
			return Select(Region(name => name == region));
		}

		public bool SelectRegionContaining(string region)
		{
			return Select(Region(name => name.Contains(region)));
		}

		public bool ExpandRegion(string region)
		{
			return Region(name => name == region) != null;
		}

		public bool CollapseRegion(string region)
		{
			return ExpandRegion(region);
		}

		public int InsertText(string text)
		{
			script = script.Remove(CursorPosition, SelectedTextLength).Insert(CursorPosition, text);
			CursorPosition += text.Length;
			SelectedTextLength = 0;
			return 0;
		}

		public string ASEEdition
		{
			get { return "Stand-in"; }
		}

		public string CurrentScriptPath { get; private set; }

		public string ASEVersion
		{
			get { return typeof(Editor).Assembly.GetName().Version.ToString(); }
		}

		public string LanguageType
		{
			get { return (Path.GetExtension(CurrentScriptPath) ?? "").TrimStart('.'); }
		}

		public string AllText
		{
			get { return script; }
		}

		public int TextLength
		{
			get { return script.Length; }
		}

		public string SelectedText
		{
			get { return script.Substring(CursorPosition, SelectedTextLength); }
		}

		public int SelectedTextLength { get; set; }

		public int CursorPosition { get; set; }
	}
}
