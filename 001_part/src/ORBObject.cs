using System;
using serwer.test;
namespace org.fg.sORB
{
	/**
	 * A remote object: its methods are called on the server through the connection of an ORBClient.
	 *
	 *@version 1.0
	 *@see ORBClient
	 */
	public class ORBObject {
		ORBClient mClient;
		string mTypeName;

		/**
		 * Creates the object; use ORBClient.createRemoteObject.
		 *
		 *@param client the connection to the server
		 *@param typeName the name of the remote class
		 */
		public ORBObject(ORBClient client, string typeName){
			mClient = client;
			mTypeName = typeName;
		}

		/**
		 * Calls a method of the remote object.
		 *
		 *@param method the name of the method
		 *@param arg the argument, e.g. a Request
		 *@return the result sent back, e.g. a Response or an Error
		 *@exception System.IO.IOException when the connection is lost
		 */
		public object invoke(string method, FGSerializeable arg){
			return mClient.call(method, false, null, arg);
		}

		/**
		 * Calls the log on method of the remote object.
		 *
		 *@param method the name of the method
		 *@param req the log on data
		 *@param md5Pass the MD5 digest of the password
		 *@return the result sent back: a LoginResponse or an Error
		 *@exception System.IO.IOException when the connection is lost
		 */
		public object invokeLogOn(string method, LoginRequest req, string md5Pass){
			return mClient.call(method, true, md5Pass, req);
		}

		/**
		 * Releases the object; it can not be called any more.
		 */
		public void release(){
			mClient = null;
		}
	}
}
