using System;
using System.Collections;
using org.fg;
namespace serwer.test
{
	/**
	 * A call sent to the server: the device id and the session time given at log on, and the arguments of the remote method.
	 *
	 *@version 1.0
	 */
	public class Request : FGSerializeable {
		string mId_pda;
		long mTics;
		ArrayList mArguments = new ArrayList();

		public Request(){
		}

		/** the id of the device */
		public string Id_pda {
			get { return mId_pda; }
			set { mId_pda = value; }
		}

		/** the session time given by the server at log on (LoginResponse.Time) */
		public long Tics {
			get { return mTics; }
			set { mTics = value; }
		}

		/**
		 * Removes all arguments; the device id and the session time stay.
		 */
		public void clear(){
			mArguments.Clear();
		}

		/**
		 * Adds an argument: null, a simple value, byte[], DataTable, Hashtable, ArrayList or an object (e.g. Kontrahent)
		 */
		public void addArgument(object a){
			mArguments.Add(a);
		}

		public object getArgument(int i){
			return mArguments[i];
		}

		public int getArgumentsCount(){
			return mArguments.Count;
		}

		public void writeObject(Serializer s){
			AutoSerializationDeserialization aut = new AutoSerializationDeserialization();
			aut.serializeValue(mId_pda, s);
			s.writeLong(mTics);
			s.writeInt32(mArguments.Count);
			for(int i=0; i<mArguments.Count; i++){
				aut.serializeValue(mArguments[i], s);
			}
		}

		public void readObject(Deserializer d){
			AutoSerializationDeserialization aut = new AutoSerializationDeserialization();
			mId_pda = (string)aut.deserializeValue(d);
			mTics = d.readLong();
			int count = d.readInt32();
			mArguments = new ArrayList(count);
			for(int i=0; i<count; i++){
				mArguments.Add(aut.deserializeValue(d));
			}
		}
	}
}
