/*
 * Draws a path in the Scene view. On every gizmo pass it rebuilds path_objs from all descendant
 * transforms in hierarchy order, leaving out the object itself. It joins each point to the one
 * before with a line in rayColor and puts a wire sphere of radius 0.3 on every point after the
 * first.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathEditor : MonoBehaviour {

    public Color rayColor = Color.white;
    public List<Transform> path_objs = new List<Transform>();

    Transform[] childTransforms;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    void OnDrawGizmos() {
        Gizmos.color = rayColor;
        childTransforms = GetComponentsInChildren<Transform>();

        path_objs.Clear();

        foreach (Transform path_obj in childTransforms) {
            if (path_obj != transform) {
                path_objs.Add(path_obj);
            }
        }


        for (int i = 0; i < path_objs.Count; i++) {
            Vector3 position = path_objs[i].position;
            if (i > 0) {
                Gizmos.DrawLine(path_objs[i - 1].position, position);
                Gizmos.DrawWireSphere(position, 0.3f);
            }
        }
    }
}
