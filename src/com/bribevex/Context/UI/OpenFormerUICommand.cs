/*
 * Declares a UI command whose Execute does nothing when run.
 */
namespace com.bribevex.Context.UI
{
	public class OpenFormerUICommand : UIBaseCommand
	{
		public override void Execute ()
		{
		}
	}
}
