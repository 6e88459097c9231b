using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using org.fg.sORB;
using serwer.test;
namespace org.fg
{
	/**
	 * This class is used to transform various data in some stream of data. The data can then be read by Deserializer object which is on the other side
	 * of the socket or in some file.
	 *
	 *@version 1.0
	 */
	public class Serializer {
		FGSocketStream mStream; //the data will be pur in this stream
		Hashtable mObjectTable;
		int mObjectCounter;

		/**
		 * The default constructor.
		 */
		public Serializer(){
			mObjectTable = new Hashtable();
		}

		/**
		 * Another default constructor; pass data to this constructor to indicate which output stream the data should be put in
		 *
		 *@param stream the stream where all Serialized data should be put to; if you wish to put your data into some file just use an
		 *       FileSocketStream object
		 *
		 *@see FGSocketStream
		 *@see FileSocketStream
		 */
		public Serializer(FGSocketStream stream){
			mStream = stream;
			mObjectTable = new Hashtable();
		}

		/**
		 * Sets the output stream for this object. The default stream is null, so you should not use this object to send data unless you pass some
		 * not null stream or unless you set it.
		 *
		 * @param stream - stream where all data should be put to
		 *
		 * @see FGSocketStream
		 * @see FileSocketStream
		 */
		public void setStream(FGSocketStream stream){
			mStream = stream;
		}

		public void endDataStructure(){
			// Only the table is reset and the counter keeps going, so objects written after this
			// get new, higher numbers.
			mObjectTable = new Hashtable();
		}

		/**
		 * method writes (sends) an integer (4 bytes) to the stream
		 *
		 *@param value the value to be written (send).
		 */
		public void writeInt32(int value){
			// Writes low byte first: 0x01020304 goes out as 04 03 02 01.
			for (int i=0; i<4; i++)
			{
				mStream.nextPut((byte)value);
				value >>= 8;
			}
		}

		/**
		 * method writes (sends) a long (8 bytes) to the stream
		 *
		 *@param value the value to be written (send).
		 */
		public void writeLong(long value){
			for (int i=0; i<8; i++)
			{
				mStream.nextPut((byte)value);
				value >>= 8;
			}
		}

		/**
		 * method writes (sends) a string to the stream
		 *
		 *@param s the value to be written (send)
		 */
		public void writeString(string s){
			writeInt32(-1342303983);
			UnicodeEncoding encoding = new UnicodeEncoding();
			byte[] arrByte = encoding.GetBytes(s);
			// The count is in UTF-16 code units, not bytes: "ab" gives 2 here and is followed by 4
			// bytes.
			writeInt32(arrByte.Length/2);
			foreach(byte b in arrByte)
			{
				mStream.nextPut(b);
			}
		}
		/**
		 * method writes (sends) a string to the stream
		 *
		 *@param s the value to be written (send)
		 */
		public void writeStringUTF8(string s){
			// Null and empty strings both write a length of 0.
			if (s==null) { writeInt32(0); return; }
			UTF8Encoding encoding = new UTF8Encoding();
			byte[] arrByte = encoding.GetBytes(s);
			// The length is in bytes: "é" encodes to 2 bytes, so 2 is written.
			writeInt32(arrByte.Length);
			foreach(byte b in arrByte)
			{
				mStream.nextPut(b);
			}
		}

		/**
		 * method writes (sends) a date to the stream
		 *
		 *@param d the value to be written (send)
		 */
		public void writeDateTime(System.DateTime d){
			// Only the ticks are written, so DateTimeKind is not kept.
			writeLong(d.Ticks);
		}

		/**
		 * Method writes (sends) a float to the stream
		 *
		 *@param s the value to be written (send)
		 */
		public void writeSingle(float s){
			// BitConverter uses the machine's byte order, so this matches writeInt32 only on
			// little-endian hosts.
			byte[] tab = BitConverter.GetBytes(s);
			for(int i=0; i<tab.Length; i++){
				mStream.nextPut(tab[i]);
			}
		}

		/**
		 * Method writes (sends) a decimal to the stream
		 *
		 *@param dec the value to be written (send)
		 */
		public unsafe void writeDecimal(decimal dec){
			unsafe{
			    // Copies the 16-byte decimal as four Int32 values in its in-memory order.
			    void *v=&dec;
			    for(int i=0; i<4; i++){
				    writeInt32(((int*)v)[i]);
			    }
			}
		}

		/**
		 * Method writes (sends) a byte to the stream
		 *
		 *@param b the value to be written (send)
		 */
		public void writeByte(byte b){
			mStream.nextPut(b);
		}

		/**
		 * Method writes (sends) a boolean to the stream
		 *
		 *@param b the value to be written (send)
		 */
		public void writeBool(bool b){
			if (b) mStream.nextPut(1);
			else mStream.nextPut(0);
		}

		/**
		 * Method writes (sends) an ArrayList to the stream; the type of the first element decides how all elements are written.
		 * Simple types are written directly, other objects are transformed by the automatic serialization.
		 *
		 *@param array the value to be written (send)
		 */
		public void writeArrayList(ArrayList array){
			// A null list and an empty list both write a count of 0.
			if (array == null){ writeInt32(0); return; }
			writeInt32(array.Count);
			if (array.Count > 0){
				// Only the first element's type decides the format, so every other element is cast
				// to that type.
				Type arrayType = array[0].GetType();
				// Writes the full type name plus the assembly's simple name, for example
				// "System.Int32, mscorlib".
				writeStringUTF8(arrayType.FullName+", "+arrayType.Assembly.FullName.Substring(0, arrayType.Assembly.FullName.IndexOf(",")));
				
				AutoSerializationDeserialization aut=new AutoSerializationDeserialization();
				
				for(int i=0; i<array.Count; i++){
					switch(arrayType.Name){
						case "Int32":
							writeInt32((int)array[i]);
							break;
						case "Int64":
							writeLong((long)array[i]);
							break;
						case "String":
							writeStringUTF8((string)array[i]);
							break;
						case "DateTime":
							writeDateTime((DateTime)array[i]);
							break;
						case "Single":
							writeSingle((float)array[i]);
							break;
						case "Decimal":
							writeDecimal((decimal)array[i]);
							break;
						case "Byte":
							writeByte((byte)array[i]);
							break;
						case "Boolean":
							writeBool((bool)array[i]);
							break;
						default:
							aut.serializeObject(array[i], array[i].GetType(), this);
							break;
					}
				}
			}
		}

		/**
		 * Method writes (sends) a Hashtable to the stream as a list of keys followed by a list of values
		 *
		 *@param h the value to be written (send)
		 */
		public void writeHashTable(Hashtable h){
			// The leading flag is true for null, and then nothing else follows.
			if (h==null){ writeBool(true); return; }
			writeBool(false);
			IEnumerator keys = h.Keys.GetEnumerator();
			// Hashtable enumerates Keys and Values in matching order, so key i pairs with value i.
			IEnumerator values = h.Values.GetEnumerator();
			ArrayList keysA = new ArrayList();
			while(keys.MoveNext()){
				keysA.Add(keys.Current);
			}
			ArrayList valuesA = new ArrayList();
			while(values.MoveNext()){
				valuesA.Add(values.Current);
			}
			writeArrayList(keysA);
			writeArrayList(valuesA);
		}
		
		public void writeDataTable(DataTable dt){
			if (dt == null) { writeBool(true); return; }
			writeBool(false);
			writeStringUTF8(dt.TableName);
			List<string> typyKolumn = new List<string>();
			writeInt32(dt.Columns.Count);
			foreach(DataColumn dc in dt.Columns){
				writeStringUTF8(dc.ColumnName);
				writeStringUTF8(dc.DataType.FullName);
				typyKolumn.Add(dc.DataType.FullName);
			}
			// Rows follow the column header, written cell by cell in row-major order.
			writeInt32(dt.Rows.Count);
			string type = null;
			for(int i=0; i<dt.Rows.Count; i++){
				for(int k=0; k<typyKolumn.Count; k++){
					type = typyKolumn[k];
					switch(type){
						case "System.Int32":
							// A DBNull cell is written as the type's default value (0, "", ticks
							// 0, false), so the reader cannot tell it apart from a real value.
							writeInt32(dt.Rows[i][k] == DBNull.Value ? default(int) : (int)dt.Rows[i][k]);
							break;
						case "System.Int64":
							writeLong(dt.Rows[i][k] == DBNull.Value ? default(long) : (long)dt.Rows[i][k]);
							break;
						case "System.String":
							object s = dt.Rows[i][k];
							if ( s == DBNull.Value ) s="";
							writeStringUTF8((string)s);
							break;
						case "System.DateTime":
							writeDateTime(dt.Rows[i][k] == DBNull.Value ? default(DateTime) : (DateTime)dt.Rows[i][k]);
							break;
						case "System.Single":
							writeSingle(dt.Rows[i][k] == DBNull.Value ? default(float) : (float)dt.Rows[i][k]);
							break;
						case "System.Decimal":
							writeDecimal(dt.Rows[i][k] == DBNull.Value ? default(decimal) : (decimal)dt.Rows[i][k]);
							break;
						case "System.Byte":
							writeByte(dt.Rows[i][k] == DBNull.Value ? default(byte) : (byte)dt.Rows[i][k]);
							break;
						case "System.Boolean":
							writeBool(dt.Rows[i][k] == DBNull.Value ? default(bool) : (bool)dt.Rows[i][k]);
							break;
						default:
							// Reached only while writing rows, after the header is already
							// written, so the stream is left partly written.
							Logger.errormsg("Nie obsluzony typ - writeDatatable(Serializer.cs)", null, "");
							throw new ApplicationException("Nie obsluzony typ - writeDatatable(Serializer.cs)");
					}
				}
			}
		}

		/**
		 * Method flushes all data from this object to the stream.
		 */
		public void flush(){
			mStream.flush();
		}

		/**
		 * Transforms and sends (writes) an object that implements the FGSerializeable interface; an object that was already written
		 * is sent only as a reference to its earlier number.
		 *
		 *@param aSerializeable the object to be transformed (serialized) and sent to the other side
		 */
		public void writeObject(FGSerializeable aSerializeable){
			// The lookup uses Equals and GetHashCode, so two distinct objects that compare equal
			// share one number.
			object o = mObjectTable[aSerializeable];
			if(o==null){
				// The entry is added before the object writes its fields, so a cycle back to this
				// object writes a reference.
				mObjectTable.Add(aSerializeable, mObjectCounter);
				writeInt32(285217024);
				// Numbers start at 0 and follow write order, so the reader must number objects in
				// the same order.
				writeInt32(mObjectCounter);
				mObjectCounter++;
                Type t = aSerializeable.GetType();
                string s = t.FullName;
                string c = s.Substring(0, 1);
                string e = s.Substring(1, s.Length - 1);
                // The first letter is uppercased and dots become '1', so "org.fg.Foo" is written
                // as "Org1fg1Foo".
                string d = c.ToUpper() + e.Replace(".", "1");
                writeString(d);
                aSerializeable.writeObject(this);
			}else{
				writeInt32(-1358909696);
				writeInt32((int)o);
			}
		}
	}
}
