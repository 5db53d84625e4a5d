using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class treePlaceing : MonoBehaviour
{
	public GameObject go_treePrefab;

    public virtual void Start()
    {
        GameObject go_tree = null;
        IEnumerator enumerator = (transform).GetEnumerator();
        while (enumerator.MoveNext())
        {
            Transform tr_transform = (Transform)enumerator.Current;
            if ((tr_transform).name == "TreeDummy")
            {
                // The tree's local transform is reset after parenting, so it takes the marker's
                // position, rotation and scale exactly.
                go_tree = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)go_treePrefab);
                (go_tree.transform).parent = tr_transform;
                (go_tree.transform).localPosition = new Vector3(0, 0, 0);
                (go_tree.transform).localRotation = Quaternion.identity;
                (go_tree.transform).localScale = new Vector3(1, 1, 1);
            }
        }
    }

    public virtual void Main()    {    }
}
