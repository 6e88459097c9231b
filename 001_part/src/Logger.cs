using System;
namespace org.fg
{
	/**
	 * Writes error messages of the transformation engine to the error output.
	 *
	 *@version 1.0
	 */
	public class Logger {
		/**
		 * Writes an error message
		 *
		 *@param msg the message
		 *@param ex the exception that caused the error, may be null
		 *@param extra additional information, may be empty
		 */
		public static void errormsg(string msg, Exception ex, string extra){
			Console.Error.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + msg
				+ (extra == null || extra == "" ? "" : " " + extra)
				+ (ex == null ? "" : " " + ex.ToString()));
		}
	}
}
