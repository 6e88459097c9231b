using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
namespace org.fg
{
	/**
	 * This class reads various data from some stream of data. It reads the data written by a Serializer object which is on the other
	 * side of the socket or in some file; each read method mirrors a write method of the Serializer.
	 *
	 *@version 1.0
	 *@see Serializer
	 */
	public class Deserializer {
		FGSocketStream mStream; //the data will be taken from this stream
		Hashtable mObjectTable; //object number -> object read

		/**
		 * The default constructor.
		 */
		public Deserializer(){
			// Without a stream, setStream must be called before any read.
			mObjectTable = new Hashtable();
		}

		/**
		 * Another default constructor; pass data to this constructor to indicate which input stream the data should be taken from
		 *
		 *@param stream the stream where all Serialized data comes from
		 *
		 *@see FGSocketStream
		 */
		public Deserializer(FGSocketStream stream){
			mStream = stream;
			mObjectTable = new Hashtable();
		}

		/**
		 * Sets the input stream for this object.
		 *
		 * @param stream - stream where all data should be taken from
		 *
		 * @see FGSocketStream
		 */
		public void setStream(FGSocketStream stream){
			mStream = stream;
		}

		/**
		 * Ends one data structure: the objects read so far can no more be referenced.
		 */
		public void endDataStructure(){
			// The next structure may reuse old numbers. After this call, an old number reads as
			// null.
			mObjectTable = new Hashtable();
		}

		/**
		 * method reads an integer (4 bytes) from the stream
		 *
		 *@return the value read
		 */
		public int readInt32(){
			int value = 0;
			for (int i=0; i<4; i++)
			{
				// Bytes come lowest first: 0x01, 0x02, 0x00, 0x00 gives 0x0201 = 513. The fourth
				// byte lands in the sign bit, so 0xFF there gives a negative value.
				value |= mStream.next() << (8*i);
			}
			return value;
		}

		/**
		 * method reads a long (8 bytes) from the stream
		 *
		 *@return the value read
		 */
		public long readLong(){
			long value = 0;
			for (int i=0; i<8; i++)
			{
				// The cast to long comes before the shift. A shift of an int uses only the low 5
				// bits of the count, so << 32 would act as << 0.
				value |= ((long)mStream.next()) << (8*i);
			}
			return value;
		}

		/**
		 * method reads a string written by Serializer.writeString
		 *
		 *@return the value read
		 */
		public string readString(){
			int marker = readInt32();
			// Any other marker means the stream is out of step, so reading stops with an
			// exception.
			if (marker != -1342303983){
				Logger.errormsg("Niepoprawny znacznik napisu - readString(Deserializer.cs)", null, marker.ToString());
				throw new ApplicationException("Niepoprawny znacznik napisu - readString(Deserializer.cs)");
			}
			int length = readInt32();
			// The length counts UTF-16 characters of two bytes each, so 3 characters take 6 bytes.
			// UnicodeEncoding reads them lowest byte first.
			byte[] arrByte = new byte[length*2];
			for (int i=0; i<arrByte.Length; i++)
			{
				arrByte[i] = mStream.next();
			}
			UnicodeEncoding encoding = new UnicodeEncoding();
			return encoding.GetString(arrByte, 0, arrByte.Length);
		}

		/**
		 * method reads a string written by Serializer.writeStringUTF8; null was written as an empty string
		 *
		 *@return the value read
		 */
		public string readStringUTF8(){
			// Here the length counts bytes, not characters: "ą" takes 2 bytes.
			int length = readInt32();
			byte[] arrByte = new byte[length];
			for (int i=0; i<length; i++)
			{
				arrByte[i] = mStream.next();
			}
			UTF8Encoding encoding = new UTF8Encoding();
			return encoding.GetString(arrByte, 0, length);
		}

		/**
		 * method reads a date from the stream
		 *
		 *@return the value read
		 */
		public System.DateTime readDateTime(){
			// The long is a tick count in 100 ns units, as DateTime.Ticks gives it. The Kind comes
			// back Unspecified.
			return new DateTime(readLong());
		}

		/**
		 * Method reads a float from the stream
		 *
		 *@return the value read
		 */
		public float readSingle(){
			byte[] tab = new byte[4];
			for(int i=0; i<tab.Length; i++){
				tab[i] = mStream.next();
			}
			// BitConverter uses the byte order of the machine it runs on.
			return BitConverter.ToSingle(tab, 0);
		}

		/**
		 * Method reads a decimal from the stream
		 *
		 *@return the value read
		 */
		public unsafe decimal readDecimal(){
			decimal dec = 0;
			unsafe{
			    void *v=&dec;
			    // The four ints are copied into the memory of the decimal in the order they were
			    // read.
			    for(int i=0; i<4; i++){
				    ((int*)v)[i] = readInt32();
			    }
			}
			return dec;
		}

		/**
		 * Method reads a byte from the stream
		 *
		 *@return the value read
		 */
		public byte readByte(){
			return mStream.next();
		}

		/**
		 * Method reads a boolean from the stream
		 *
		 *@return the value read
		 */
		public bool readBool(){
			return mStream.next() != 0;
		}

		/**
		 * Method reads an ArrayList from the stream; a list written empty or null is read as an empty list.
		 *
		 *@return the value read
		 */
		public ArrayList readArrayList(){
			int count = readInt32();
			ArrayList array = new ArrayList(count);
			if (count > 0){
				// One type name is written for all elements, and only when there is at least one.
				// The assembly part is cut off for the switch but kept for findType.
				string typeName = readStringUTF8();
				int comma = typeName.IndexOf(",");
				string fullName = comma < 0 ? typeName : typeName.Substring(0, comma);

				AutoSerializationDeserialization aut=new AutoSerializationDeserialization();
				Type arrayType = null;

				for(int i=0; i<count; i++){
					switch(fullName){
						case "System.Int32":
							array.Add(readInt32());
							break;
						case "System.Int64":
							array.Add(readLong());
							break;
						case "System.String":
							array.Add(readStringUTF8());
							break;
						case "System.DateTime":
							array.Add(readDateTime());
							break;
						case "System.Single":
							array.Add(readSingle());
							break;
						case "System.Decimal":
							array.Add(readDecimal());
							break;
						case "System.Byte":
							array.Add(readByte());
							break;
						case "System.Boolean":
							array.Add(readBool());
							break;
						default:
							// The class is looked up once and reused for the remaining elements.
							if (arrayType == null) arrayType = AutoSerializationDeserialization.findType(typeName);
							array.Add(aut.deserializeObject(arrayType, this));
							break;
					}
				}
			}
			return array;
		}

		/**
		 * Method reads a Hashtable written as a list of keys followed by a list of values
		 *
		 *@return the value read
		 */
		public Hashtable readHashTable(){
			if (readBool()) return null;
			ArrayList keysA = readArrayList();
			ArrayList valuesA = readArrayList();
			Hashtable h = new Hashtable();
			for(int i=0; i<keysA.Count; i++){
				// Keys and values are paired by position. A duplicate key makes Hashtable.Add
				// throw.
				h.Add(keysA[i], valuesA[i]);
			}
			return h;
		}

		/**
		 * Method reads a DataTable written by Serializer.writeDataTable
		 *
		 *@return the value read
		 */
		public DataTable readDataTable(){
			if (readBool()) return null;
			DataTable dt = new DataTable(readStringUTF8());
			List<string> typyKolumn = new List<string>();
			int columns = readInt32();
			for(int k=0; k<columns; k++){
				string name = readStringUTF8();
				string type = readStringUTF8();
				// Column types are full names such as "System.Int32". The row switch below handles
				// only the eight simple types.
				dt.Columns.Add(name, Type.GetType(type));
				typyKolumn.Add(type);
			}
			int rows = readInt32();
			for(int i=0; i<rows; i++){
				object[] row = new object[typyKolumn.Count];
				for(int k=0; k<typyKolumn.Count; k++){
					switch(typyKolumn[k]){
						case "System.Int32":
							row[k] = readInt32();
							break;
						case "System.Int64":
							row[k] = readLong();
							break;
						case "System.String":
							row[k] = readStringUTF8();
							break;
						case "System.DateTime":
							row[k] = readDateTime();
							break;
						case "System.Single":
							row[k] = readSingle();
							break;
						case "System.Decimal":
							row[k] = readDecimal();
							break;
						case "System.Byte":
							row[k] = readByte();
							break;
						case "System.Boolean":
							row[k] = readBool();
							break;
						default:
							Logger.errormsg("Nie obsluzony typ - readDatatable(Deserializer.cs)", null, typyKolumn[k]);
							throw new ApplicationException("Nie obsluzony typ - readDatatable(Deserializer.cs)");
					}
				}
				dt.Rows.Add(row);
			}
			return dt;
		}

		/**
		 * Reads an object written by Serializer.writeObject: creates the object of the written class and lets it read itself, or
		 * returns the object read earlier when only its number was written.
		 *
		 *@return the object read
		 */
		public object readObject(){
			int marker = readInt32();
			if (marker == 285217024){
				int id = readInt32();
				string s = readString();
				string c = s.Substring(0, 1);
				string e = s.Substring(1, s.Length - 1);
				// The first letter is lowered and every '1' becomes '.': "Org1fg1Towar" gives
				// "org.fg.Towar".
				string d = c.ToLower() + e.Replace("1", ".");
				Type t = AutoSerializationDeserialization.findType(d);
				// Only classes implementing FGSerializeable are created here. Any other name stops
				// the read.
				if (!typeof(FGSerializeable).IsAssignableFrom(t)) throw new ApplicationException("Niepoprawny typ obiektu - readObject(Deserializer.cs)");
				FGSerializeable o = (FGSerializeable)Activator.CreateInstance(t);
				// The object is stored under its number before it reads itself, so objects it
				// contains can refer back to it by that number.
				mObjectTable[id] = o;
				o.readObject(this);
				return o;
			}else if (marker == -1358909696){
				// An unknown number gives null, since a Hashtable returns null for a missing key.
				return mObjectTable[readInt32()];
			}else{
				Logger.errormsg("Niepoprawny znacznik obiektu - readObject(Deserializer.cs)", null, marker.ToString());
				throw new ApplicationException("Niepoprawny znacznik obiektu - readObject(Deserializer.cs)");
			}
		}
	}
}
