/*
 * Starts Stubs.Editor, runs one Wizard edit from the arguments and prints the results.
 */
using System;
using AdminScriptEditor;

namespace Example
{
	class Program
	{
		static void Main(string[] args)
		{
			Stubs.Editor editor = Stubs.Editor.Start();
			Wizard wizard = new Wizard();
			// Arguments: script path, region name, then text to insert.
			wizard.OpenScript(args[0]);
			wizard.SelectRegion(args[1]);
			Console.WriteLine(wizard.LanguageType);
			Console.WriteLine(wizard.SelectedText);
			Console.WriteLine(wizard.InsertText(args[2]));
			Console.WriteLine(wizard.AllText);
			editor.Stop();
		}
	}
}
