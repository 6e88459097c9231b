using System;
using System.Net.Sockets;
namespace org.fg.sORB
{
	/**
	 * The client side of the object broker: a TCP connection to the server, over which remote objects are called.
	 *
	 *@version 1.0
	 *@see ORBObject
	 */
	public class ORBClient {
		TcpClient mClient;
		FGSocketStream mStream;
		Serializer mSerializer;
		Deserializer mDeserializer;

		/**
		 * Connects to the server.
		 *
		 *@param host the name or the address of the server
		 *@param port the port the server listens on
		 *@exception SocketException when the server can not be reached
		 */
		public ORBClient(string host, int port){
			mClient = new TcpClient(host, port);
			mClient.NoDelay = true;
			mStream = new FGSocketStream(mClient.GetStream());
			mSerializer = new Serializer(mStream);
			mDeserializer = new Deserializer(mStream);
		}

		/**
		 * Gives an object through which the methods of a remote object are called; nothing is sent yet.
		 *
		 *@param typeName the name of the remote class, e.g. "serwer.test.RemoteObject, serwer, Version=1.0.0.0, ..."
		 *@return the object used to call the remote methods
		 */
		public ORBObject createRemoteObject(string typeName){
			return new ORBObject(this, typeName);
		}

		/**
		 * Closes the connection.
		 */
		public void disConnect(){
			mClient.Close();
		}

		/**
		 * Sends one call and waits for its result: the method name, whether it is a log on call (then the password digest), the
		 * argument object; the server answers with one object.
		 *
		 *@param method the name of the remote method
		 *@param isLogOn whether this is the log on call
		 *@param md5Pass the password digest, sent only with the log on call
		 *@param arg the argument object
		 *@return the object sent back by the server
		 *@exception System.IO.IOException when the connection is lost
		 */
		internal object call(string method, bool isLogOn, string md5Pass, FGSerializeable arg){
			lock (this){
				mSerializer.writeString(method);
				mSerializer.writeBool(isLogOn);
				if (isLogOn) mSerializer.writeString(md5Pass);
				mSerializer.writeObject(arg);
				mSerializer.endDataStructure();
				mSerializer.flush();

				object result = mDeserializer.readObject();
				mDeserializer.endDataStructure();
				return result;
			}
		}
	}
}
