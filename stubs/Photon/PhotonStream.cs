// Stand-in for Photon PUN's PhotonStream: the values one view writes, read back in order by its copies.
using System.Collections.Generic;

public class PhotonStream
{
	public bool isWriting;
	internal List<object> values = new List<object>();
	int read;

	public PhotonStream(bool write, List<object> values = null) { isWriting = write; if (values != null) this.values = values; }
	public void SendNext(object value) { values.Add(value); }
	public object ReceiveNext() { return values[read++]; }
}
