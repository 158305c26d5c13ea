/*
 * xUnit tests of a Wizard against Stubs.Editor. Each test gets a new instance, so field
 * initializers start a fresh editor and Dispose stops it. Open writes Script to a temp file before
 * opening it.
 */
using System;
using System.IO;
using AdminScriptEditor;
using Xunit;

namespace WizardInteropTests
{
	public class WizardTests : IDisposable
	{
		const string Script = "a\n#region First one\nb\n#endregion\n#region Second\nc\n#endregion\n";

		private Stubs.Editor editor = Stubs.Editor.Start();
		private Wizard wizard = new Wizard();
		private string path = Path.Combine(Path.GetTempPath(), "wizard-test.ps1");

		public void Dispose()
		{
			editor.Stop();
		}

		private void Open()
		{
			File.WriteAllText(path, Script);
			wizard.OpenScript(path);
		}

		[Fact]
		public void NoEditorRunning()
		{
			// Stops the editor first, then makes a new Wizard, so the Wizard starts with no editor
			// serving.
			editor.Stop();
			wizard = new Wizard();
			Assert.False(wizard.IsAseRunning());
			Assert.False(wizard.IsScriptOpen());
			Assert.Equal(1, wizard.InsertText("x"));
			Assert.Equal("None", wizard.LanguageType);
		}

		[Fact]
		public void OpenAndRead()
		{
			Open();
			Assert.True(wizard.IsScriptOpen());
			Assert.Equal(path, wizard.CurrentScriptPath);
			Assert.Equal(Script, wizard.AllText);
			Assert.Equal(Script.Length, wizard.TextLength);
			Assert.Equal("ps1", wizard.LanguageType);
			Assert.Equal("Stand-in", wizard.ASEEdition);
			Assert.NotEmpty(wizard.ASEVersion);
		}

		[Fact]
		public void SelectRegion()
		{
			Open();
			Assert.True(wizard.SelectRegion("Second"));
			// The selection runs from the #region line through #endregion, without the newline
			// after it.
			string second = "#region Second\nc\n#endregion";
			Assert.Equal(second, wizard.SelectedText);
			Assert.Equal(second.Length, wizard.SelectedTextLength);
			Assert.True(wizard.SelectRegionContaining("First"));
			Assert.Equal("#region First one\nb\n#endregion", wizard.SelectedText);
			// SelectRegion needs the exact name, so "First" does not match "First one".
			Assert.False(wizard.SelectRegion("First"));
		}

		[Fact]
		public void ExpandAndCollapse()
		{
			Open();
			Assert.True(wizard.ExpandRegion("Second"));
			Assert.True(wizard.CollapseRegion("First one"));
		}

		[Fact]
		public void MoveAndInsert()
		{
			Assert.Equal(2, wizard.InsertText("x"));
			Open();
			wizard.CursorPosition = 1;
			wizard.SelectedTextLength = 1;
			Assert.Equal(0, wizard.InsertText("z"));
			// Cursor 1 and length 1 select the newline after "a", "z" replaces it, and the cursor
			// moves to 1 + 1 = 2.
			Assert.Equal("az" + Script.Substring(2), wizard.AllText);
			Assert.Equal(2, wizard.CursorPosition);
		}
	}
}
