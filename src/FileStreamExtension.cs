/*
 * Copies a FileStream from its current position to its end into a MemoryStream in 8192-byte
 * chunks, then forces a garbage collection.
 */
using System;
using System.IO;

public static class FileStreamExtension
{
	public static void CopyTo(this FileStream fs, MemoryStream ms)
	{
	    if (fs == null)
	    {
	        throw new ArgumentNullException();
	    }

        if (ms == null)
        {
            ms = new MemoryStream();
        }

	    var buff = new byte[8192];
	    int len;

	    // Read returns 0 at end of stream, which ends the loop; writing only len bytes handles a
	    // final chunk shorter than the buffer.
	    while ((len = fs.Read(buff, 0, 8192)) > 0)
	    {
	        ms.Write(buff, 0, len);
	    }

	    System.GC.Collect();
	}
}
