namespace KBEngine
{
  	using System.IO; 						// file
  	using System.Text; 						// encoding
  	using System; 							// Enum
	
	/// <summary>
	/// A value type, so assignment copies name, descr and id together.
	/// </summary>
	public struct ServerErr
	{
		public string name; 			// error name
		
		public string descr;
		public System.UInt16 id;
	};
}
