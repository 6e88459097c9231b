using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
namespace org.fg
{
	/**
	 * This class transforms objects that do not implement FGSerializeable (e.g. Kontrahent, Towar, Dokument) with reflection: the public
	 * fields and the public properties that can be read and written are sent one after another, sorted by name, so both sides agree on
	 * their order. It also sends single values of any kind with their type (see serializeValue), e.g. the arguments of a Request.
	 *
	 *@version 1.0
	 */
	public class AutoSerializationDeserialization {

		/**
		 * The default constructor.
		 */
		public AutoSerializationDeserialization(){
		}

		/**
		 * Writes (sends) the members of an object; the object is created again by deserializeObject on the other side.
		 *
		 *@param o the object to be written (not null)
		 *@param t the class of the object
		 *@param s the serializer the data is written to
		 */
		public void serializeObject(object o, Type t, Serializer s){
			foreach(MemberInfo m in getMembers(t)){
				if (m is FieldInfo)
					serializeMember(((FieldInfo)m).GetValue(o), ((FieldInfo)m).FieldType, s);
				else
					serializeMember(((PropertyInfo)m).GetValue(o, null), ((PropertyInfo)m).PropertyType, s);
			}
		}

		/**
		 * Reads an object written by serializeObject: creates it, a class of this program only, with its parameterless
		 * constructor and sets its members.
		 *
		 *@param t the class of the object
		 *@param d the deserializer the data is read from
		 *@return the object read
		 */
		public object deserializeObject(Type t, Deserializer d){
			if (t.Assembly != typeof(AutoSerializationDeserialization).Assembly)
				throw new ApplicationException("Niepoprawny typ obiektu - deserializeObject(AutoSerializationDeserialization.cs): "+t.FullName);
			object o = Activator.CreateInstance(t);
			foreach(MemberInfo m in getMembers(t)){
				if (m is FieldInfo)
					((FieldInfo)m).SetValue(o, deserializeMember(((FieldInfo)m).FieldType, d));
				else
					((PropertyInfo)m).SetValue(o, deserializeMember(((PropertyInfo)m).PropertyType, d), null);
			}
			return o;
		}

		/**
		 * Writes (sends) a single value of any kind, preceded by the name of its type: null, int, long, string, DateTime, float, decimal,
		 * byte, bool, byte[], DataTable, Hashtable, ArrayList, an FGSerializeable object or any other object (by serializeObject).
		 *
		 *@param o the value to be written (send), may be null
		 *@param s the serializer the data is written to
		 */
		public void serializeValue(object o, Serializer s){
			if (o == null){ s.writeStringUTF8("null"); return; }
			Type t = o.GetType();
			if (o is FGSerializeable){
				s.writeStringUTF8("org.fg.FGSerializeable");
				s.writeObject((FGSerializeable)o);
				return;
			}
			switch(t.FullName){
				case "System.Int32":
				case "System.Int64":
				case "System.String":
				case "System.DateTime":
				case "System.Single":
				case "System.Decimal":
				case "System.Byte":
				case "System.Boolean":
				case "System.Byte[]":
				case "System.Data.DataTable":
				case "System.Collections.Hashtable":
				case "System.Collections.ArrayList":
					s.writeStringUTF8(t.FullName);
					serializeMember(o, t, s);
					break;
				default:
					if (t.Namespace != null && t.Namespace.StartsWith("System"))
						throw new ApplicationException("Nieobslugiwany typ - serializeValue(AutoSerializationDeserialization.cs): "+t.FullName);
					s.writeStringUTF8(t.FullName+", "+t.Assembly.FullName.Substring(0, t.Assembly.FullName.IndexOf(",")));
					serializeObject(o, t, s);
					break;
			}
		}

		/**
		 * Reads a single value written by serializeValue.
		 *
		 *@param d the deserializer the data is read from
		 *@return the value read, may be null
		 */
		public object deserializeValue(Deserializer d){
			string typeName = d.readStringUTF8();
			switch(typeName){
				case "null":
					return null;
				case "org.fg.FGSerializeable":
					return d.readObject();
				case "System.Int32":
				case "System.Int64":
				case "System.String":
				case "System.DateTime":
				case "System.Single":
				case "System.Decimal":
				case "System.Byte":
				case "System.Boolean":
				case "System.Byte[]":
				case "System.Data.DataTable":
				case "System.Collections.Hashtable":
				case "System.Collections.ArrayList":
					return deserializeMember(findType(typeName), d);
				default:
					return deserializeObject(findType(typeName), d);
			}
		}

		/**
		 * Finds a class by the name written with it: "Namespace.Class, Assembly" or "Namespace.Class"; when the assembly is not
		 * known by that name (e.g. the other side has its classes in another assembly), the class is looked for in every loaded assembly.
		 *
		 *@param typeName the name of the class
		 *@return the class
		 */
		public static Type findType(string typeName){
			Type t = Type.GetType(typeName);
			if (t != null) return t;
			int comma = typeName.IndexOf(",");
			string fullName = comma < 0 ? typeName : typeName.Substring(0, comma);
			foreach(Assembly a in AppDomain.CurrentDomain.GetAssemblies()){
				t = a.GetType(fullName);
				if (t != null) return t;
			}
			Logger.errormsg("Nieznany typ - findType(AutoSerializationDeserialization.cs)", null, typeName);
			throw new ApplicationException("Nieznany typ - findType(AutoSerializationDeserialization.cs): "+typeName);
		}

		/**
		 * Writes one member by its declared type: simple values directly, lists and tables by the Serializer (a null ArrayList is
		 * written as an empty one), strings, byte arrays and other objects by serializeValue (null is kept).
		 */
		void serializeMember(object o, Type t, Serializer s){
			switch(t.FullName){
				case "System.Int32":
					s.writeInt32((int)o);
					break;
				case "System.Int64":
					s.writeLong((long)o);
					break;
				case "System.DateTime":
					s.writeDateTime((DateTime)o);
					break;
				case "System.Single":
					s.writeSingle((float)o);
					break;
				case "System.Decimal":
					s.writeDecimal((decimal)o);
					break;
				case "System.Byte":
					s.writeByte((byte)o);
					break;
				case "System.Boolean":
					s.writeBool((bool)o);
					break;
				case "System.Data.DataTable":
					s.writeDataTable((DataTable)o);
					break;
				case "System.Collections.Hashtable":
					s.writeHashTable((Hashtable)o);
					break;
				case "System.Collections.ArrayList":
					s.writeArrayList((ArrayList)o);
					break;
				case "System.String":
					if (o == null){ s.writeBool(true); break; }
					s.writeBool(false);
					s.writeString((string)o);
					break;
				case "System.Byte[]":
					if (o == null){ s.writeBool(true); break; }
					s.writeBool(false);
					byte[] tab = (byte[])o;
					s.writeInt32(tab.Length);
					for(int i=0; i<tab.Length; i++){
						s.writeByte(tab[i]);
					}
					break;
				default:
					serializeValue(o, s);
					break;
			}
		}

		/**
		 * Reads one member written by serializeMember.
		 */
		object deserializeMember(Type t, Deserializer d){
			switch(t.FullName){
				case "System.Int32":
					return d.readInt32();
				case "System.Int64":
					return d.readLong();
				case "System.DateTime":
					return d.readDateTime();
				case "System.Single":
					return d.readSingle();
				case "System.Decimal":
					return d.readDecimal();
				case "System.Byte":
					return d.readByte();
				case "System.Boolean":
					return d.readBool();
				case "System.Data.DataTable":
					return d.readDataTable();
				case "System.Collections.Hashtable":
					return d.readHashTable();
				case "System.Collections.ArrayList":
					return d.readArrayList();
				case "System.String":
					if (d.readBool()) return null;
					return d.readString();
				case "System.Byte[]":
					if (d.readBool()) return null;
					byte[] tab = new byte[d.readInt32()];
					for(int i=0; i<tab.Length; i++){
						tab[i] = d.readByte();
					}
					return tab;
				default:
					return deserializeValue(d);
			}
		}

		/**
		 * Returns the members that are sent: public fields and public properties that can be read and written, sorted by name.
		 */
		static List<MemberInfo> getMembers(Type t){
			List<MemberInfo> members = new List<MemberInfo>();
			foreach(FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance)){
				if (!f.IsInitOnly) members.Add(f);
			}
			foreach(PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance)){
				if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0) members.Add(p);
			}
			members.Sort(delegate(MemberInfo a, MemberInfo b){ return string.CompareOrdinal(a.Name, b.Name); });
			return members;
		}
	}
}
