// Stand-in for Photon PUN's PhotonMessageInfo: passed with each stream; the game reads nothing from it.
public class PhotonMessageInfo { }
