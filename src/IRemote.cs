namespace Remote
{
	/// <summary>
	/// What the script editor serves at ipc://localhost/wizardinterop.rem.
	/// </summary>
	public interface IRemote : AdminScriptEditor.IWizard
	{
	}
}
