using AdminScriptEditor;
using Xunit;

namespace WizardInteropTests
{
	public class WizardTests
	{
		[Fact]
		public void NoEditorRunning()
		{
			Wizard wizard = new Wizard();
			Assert.False(wizard.IsAseRunning());
			Assert.False(wizard.IsScriptOpen());
			Assert.Equal(1, wizard.InsertText("x"));
			Assert.Equal("None", wizard.LanguageType);
		}
	}
}
