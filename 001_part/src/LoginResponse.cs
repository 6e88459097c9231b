using System;
using org.fg;
namespace serwer.test
{
	/**
	 * The answer to a successful log on: the session time (sent back in every Request as Tics), the id of the company database,
	 * the warehouse, whether e-mail can be sent, the customer feature the user is limited to and the role of the user.
	 *
	 *@version 1.0
	 */
	public class LoginResponse : FGSerializeable {
		long mTime;
		string mGUID;
		int mIdMagazynu;
		bool mEmailOK;
		int mCechaKh;
		string mRola;

		public LoginResponse(){
		}

		public long Time {
			get { return mTime; }
			set { mTime = value; }
		}

		public string GUID {
			get { return mGUID; }
			set { mGUID = value; }
		}

		public int IdMagazynu {
			get { return mIdMagazynu; }
			set { mIdMagazynu = value; }
		}

		public bool EmailOK {
			get { return mEmailOK; }
			set { mEmailOK = value; }
		}

		public int CechaKh {
			get { return mCechaKh; }
			set { mCechaKh = value; }
		}

		public string Rola {
			get { return mRola; }
			set { mRola = value; }
		}

		public void writeObject(Serializer s){
			AutoSerializationDeserialization aut = new AutoSerializationDeserialization();
			s.writeLong(mTime);
			aut.serializeValue(mGUID, s);
			s.writeInt32(mIdMagazynu);
			s.writeBool(mEmailOK);
			s.writeInt32(mCechaKh);
			aut.serializeValue(mRola, s);
		}

		public void readObject(Deserializer d){
			AutoSerializationDeserialization aut = new AutoSerializationDeserialization();
			mTime = d.readLong();
			mGUID = (string)aut.deserializeValue(d);
			mIdMagazynu = d.readInt32();
			mEmailOK = d.readBool();
			mCechaKh = d.readInt32();
			mRola = (string)aut.deserializeValue(d);
		}
	}
}
