/*
 * At scene start, puts one copy of go_treePrefab under each direct child named "TreeDummy".
 */
using System;
using UnityEngine;

[Serializable]
public class treePlaceing : MonoBehaviour
{
	public GameObject go_treePrefab;

    public virtual void Start()
    {
        foreach (Transform tr_transform in transform)
        {
            if (tr_transform.name == "TreeDummy")
            {
                GameObject go_tree = (GameObject)Instantiate(go_treePrefab);
                // Resetting the local transform makes each tree take its dummy's position,
                // rotation and scale.
                go_tree.transform.parent = tr_transform;
                go_tree.transform.localPosition = Vector3.zero;
                go_tree.transform.localRotation = Quaternion.identity;
                go_tree.transform.localScale = Vector3.one;
            }
        }
    }
}
