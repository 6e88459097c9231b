using System;
using System.IO;
namespace org.fg
{
	/**
	 * This class is a byte stream over a socket (or any other stream) used by Serializer and Deserializer. Written bytes are kept in
	 * a buffer until flush is called; read bytes are taken from the stream in portions.
	 *
	 *@version 1.0
	 */
	public class FGSocketStream {
		Stream mStream; //the stream the data is sent to and read from
		MemoryStream mOut; //bytes written but not yet flushed
		byte[] mIn; //bytes read from the stream but not yet taken
		int mInPos;
		int mInCount;

		/**
		 * Creates the stream over the given stream, e.g. the NetworkStream of a socket or a FileStream
		 *
		 *@param stream the stream where data is written to and read from
		 */
		public FGSocketStream(Stream stream){
			mStream = stream;
			mOut = new MemoryStream();
			mIn = new byte[8192];
		}

		/**
		 * Puts one byte into the output buffer; it is sent by flush.
		 *
		 *@param b the byte to be written (send)
		 */
		public void nextPut(byte b){
			mOut.WriteByte(b);
		}

		/**
		 * Sends all buffered bytes to the stream.
		 */
		public void flush(){
			mStream.Write(mOut.GetBuffer(), 0, (int)mOut.Length);
			mStream.Flush();
			mOut.SetLength(0);
		}

		/**
		 * Reads the next byte from the stream; waits until it comes.
		 *
		 *@return the byte read
		 *@exception IOException when the stream has ended (e.g. the connection was closed)
		 */
		public byte next(){
			if (mInPos == mInCount){
				mInCount = mStream.Read(mIn, 0, mIn.Length);
				mInPos = 0;
				if (mInCount <= 0){
					mInCount = 0;
					throw new IOException("Koniec strumienia danych");
				}
			}
			return mIn[mInPos++];
		}
	}
}
