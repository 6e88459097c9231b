using System;
using org.fg;
namespace serwer.test
{
	/**
	 * The log on data: the id of the device (and its id from an older version of the program) and the SHA1 digest of the password.
	 *
	 *@version 1.0
	 */
	public class LoginRequest : FGSerializeable {
		string mId_pda;
		string mId_pda_old;
		string mSha1Pass;

		public LoginRequest(){
		}

		public string Id_pda {
			get { return mId_pda; }
			set { mId_pda = value; }
		}

		public string Id_pda_old {
			get { return mId_pda_old; }
			set { mId_pda_old = value; }
		}

		public string Sha1Pass {
			get { return mSha1Pass; }
			set { mSha1Pass = value; }
		}

		public void writeObject(Serializer s){
			AutoSerializationDeserialization aut = new AutoSerializationDeserialization();
			aut.serializeValue(mId_pda, s);
			aut.serializeValue(mId_pda_old, s);
			aut.serializeValue(mSha1Pass, s);
		}

		public void readObject(Deserializer d){
			AutoSerializationDeserialization aut = new AutoSerializationDeserialization();
			mId_pda = (string)aut.deserializeValue(d);
			mId_pda_old = (string)aut.deserializeValue(d);
			mSha1Pass = (string)aut.deserializeValue(d);
		}
	}
}
