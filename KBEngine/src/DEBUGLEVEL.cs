/*
 * Severity levels ordered from DEBUG up to NOLOG.
 */
namespace KBEngine
{
  	using System.IO; 						// file
  	using System.Text; 						// encoding
  	using System; 							// Enum
	
	public enum DEBUGLEVEL
	{
		DEBUG, INFO, WARNING, ERROR, NOLOG
	}
}
