// Stand-in for Photon PUN's PhotonNetwork: the room lives in this process. Connecting puts the local
// client in it as player 1, master client. With secondClient on, each view the local client
// instantiates also gets the second client's copy (same viewID and owner, isMine false), which
// receives what the view sends (RPCs to Others, the observed stream).
using UnityEngine;

public enum PhotonTargets { Others }

public static class PhotonNetwork
{
	public static bool connected, isMasterClient, secondClient;
	public static PhotonPlayer player;
	public static string playerName = "Player";
	static int lastViewID;

	static PhotonNetwork()
	{
		Host.OnReset += () => { connected = isMasterClient = secondClient = false; player = null; lastViewID = 0; };
	}

	public static bool ConnectUsingSettings(string gameVersion)
	{
		connected = isMasterClient = true;
		player = new PhotonPlayer(1, playerName + " 1");
		Host.SendToAll("OnJoinedRoom");
		return true;
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		var prefab = (GameObject)Resources.Load(prefabName);
		var go = Spawn(prefab, position, rotation, ++lastViewID + player.ID * 1000, true);
		if (secondClient) go.GetComponent<PhotonView>().copies.Add(Spawn(prefab, position, rotation, lastViewID + player.ID * 1000, false).GetComponent<PhotonView>());
		return go;
	}

	static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation, int viewID, bool mine)
	{
		var go = (GameObject)Object.Instantiate(prefab, position, rotation);
		var view = go.GetComponent<PhotonView>();
		view.viewID = viewID;
		view.owner = player;
		view.isMine = mine;
		return go;
	}
}
