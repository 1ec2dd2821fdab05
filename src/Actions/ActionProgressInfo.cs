/*
 * Holds one settable text message and nothing else, with no validation or defaults.
 */
namespace ValteMex.Orion.Core.Models.Actions
{
	public class ActionProgressInfo
	{
		
		#region Public Properties
		
		public string Message { get; set; }
		
		#endregion
		
	}
}
