using System;
using org.fg;
namespace serwer.test
{
	/**
	 * The version of the program: sent with the version of the client, sent back with the version of the server and whether the
	 * server lets the client connect.
	 *
	 *@version 1.0
	 */
	public class APPVersion : FGSerializeable {
		string mProductVersion;
		bool mServerAllowConnection;

		public APPVersion(){
		}

		public string ProductVersion {
			get { return mProductVersion; }
			set { mProductVersion = value; }
		}

		public bool ServerAllowConnection {
			get { return mServerAllowConnection; }
			set { mServerAllowConnection = value; }
		}

		public void writeObject(Serializer s){
			new AutoSerializationDeserialization().serializeValue(mProductVersion, s);
			s.writeBool(mServerAllowConnection);
		}

		public void readObject(Deserializer d){
			mProductVersion = (string)new AutoSerializationDeserialization().deserializeValue(d);
			mServerAllowConnection = d.readBool();
		}
	}
}
