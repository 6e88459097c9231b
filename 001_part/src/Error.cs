using System;
using org.fg;
namespace serwer.test
{
	/**
	 * An error sent back by the server instead of a result.
	 *
	 *@version 1.0
	 */
	public class Error : FGSerializeable {
		string mMsg;
		int mErrorId;

		public Error(){
		}

		/** the description of the error */
		public string Msg {
			get { return mMsg; }
			set { mMsg = value; }
		}

		/** the number of the error, a key of Common.Errors.ErrorList */
		public int ErrorId {
			get { return mErrorId; }
			set { mErrorId = value; }
		}

		public void writeObject(Serializer s){
			new AutoSerializationDeserialization().serializeValue(mMsg, s);
			s.writeInt32(mErrorId);
		}

		public void readObject(Deserializer d){
			mMsg = (string)new AutoSerializationDeserialization().deserializeValue(d);
			mErrorId = d.readInt32();
		}
	}
}
