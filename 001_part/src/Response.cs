using System;
using System.Collections;
using org.fg;
namespace serwer.test
{
	/**
	 * The result of a remote method sent back by the server: a list of values.
	 *
	 *@version 1.0
	 */
	public class Response : FGSerializeable {
		ArrayList mArguments = new ArrayList();

		public Response(){
		}

		/**
		 * Adds a value: null, a simple value, byte[], DataTable, Hashtable, ArrayList or an object (e.g. Towar)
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
			s.writeInt32(mArguments.Count);
			for(int i=0; i<mArguments.Count; i++){
				aut.serializeValue(mArguments[i], s);
			}
		}

		public void readObject(Deserializer d){
			AutoSerializationDeserialization aut = new AutoSerializationDeserialization();
			int count = d.readInt32();
			mArguments = new ArrayList(count);
			for(int i=0; i<count; i++){
				mArguments.Add(aut.deserializeValue(d));
			}
		}
	}
}
