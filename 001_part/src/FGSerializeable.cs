namespace org.fg
{
	/**
	 * This is an interface which should be implemented in order to use the transformation engine for your classes
	 *
	 *@version 1.0
	 */
	public interface FGSerializeable {
		/// <summary>
		/// readObject must read the fields in exactly the order writeObject wrote them.
		/// </summary>
		void writeObject(Serializer s);
		void readObject(Deserializer d);
	}
}
