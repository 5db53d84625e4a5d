// Stand-in for Photon PUN's PhotonView: sends RPCs and, about ten times a second, the observed
// component's stream from the local view to its copies in this process.
using System.Collections.Generic;
using UnityEngine;

public class PhotonView : Photon.MonoBehaviour
{
	public int viewID;
	public PhotonPlayer owner;
	public bool isMine;
	public Component observed;
	[System.NonSerialized] internal List<PhotonView> copies = new List<PhotonView>();
	float nextSend;

	// Others are the copies of this view on the other clients.
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		foreach (var copy in copies)
			if (copy) foreach (var c in copy.gameObject.components.ToArray()) Host.Call(c, methodName, parameters);
	}

	void Update()
	{
		if (!isMine || observed == null || Time.time < nextSend) return;
		nextSend = Time.time + 0.1f;
		var stream = new PhotonStream(true);
		Host.Call(observed, "OnPhotonSerializeView", stream, new PhotonMessageInfo());
		foreach (var copy in copies)
			if (copy && copy.observed) Host.Call(copy.observed, "OnPhotonSerializeView", new PhotonStream(false, stream.values), new PhotonMessageInfo());
	}
}
